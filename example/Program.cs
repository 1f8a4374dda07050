// The start: does the engine's and the editor's part on the stand-in. It builds in code what the
// scenes would hold, sets the fields the editor would set and runs frames with simulated input.
using UnityEngine;
using UnityEngine.UI;

void Click(Button button) => button.onClick.Invoke();

// Part 1: the intro and the menu.
var menu = new MainMenu();
void ShowMenu(string part) => System.Console.WriteLine($"== {part}: menu shown {menu.canvas.activeSelf}, intro camera on {menu.intro != null && menu.intro.GetComponent<Camera>().enabled}, main camera on {menu.mainCamera.enabled}, swipes on {menu.swipes.enabled}, intro enemy shown {menu.movieEnemy.activeSelf}, facing {menu.Facing()}");
Engine.Frame(0.1f);
ShowMenu("intro");
Engine.Run(5);
ShowMenu("after 5 s");
menu.Swipe(-200);
ShowMenu("swipe left");
menu.Swipe(200);
ShowMenu("swipe right");
AudioManager audio = menu.audio;
Click(audio.MuteButton);
System.Console.WriteLine($"== mute: sound {GameManager.Instance.sound}, audio paused {AudioListener.pause}, unmute button shown {audio.UnMuteButton.gameObject.activeSelf}");
Click(audio.UnMuteButton);
System.Console.WriteLine($"== unmute: sound {GameManager.Instance.sound}, audio paused {AudioListener.pause}, mute button shown {audio.MuteButton.gameObject.activeSelf}");

// Part 2: a level.
Engine.Reset();
var level = new Level();
level.Status("level start");
level.Play(6);
level.Status("after 6 s of enemy attacks");
level.Take(level.blasterHolder);
level.Aim(level.stoneThrower.transform.position + new Vector3(0, 0.5f, 0));
for (int shot = 0; shot < 3; shot++)
{
    level.Press(0.3f);
}
level.Status("automatic blaster, 3 presses at the stone thrower");
level.Take(level.boomerangHolder);
level.Aim(level.blob.transform.position + new Vector3(0, 0.5f, 0));
level.Play(0.2f);
level.Aim(level.buildings[1].transform.position);
level.Play(0.2f);
level.Press(8);
level.Status("boomerang, the blob and the Bakery marked");
level.Take(level.airStrike.gameObject);
level.Aim(new Vector3(-2, 0, 6));
level.Play(0.2f);
level.Press(0.2f);
level.Play(20, 0.25f);
level.Status("air strike on the ground near the Mage");
