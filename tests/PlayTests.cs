/*
 * Plays scripted input lines against the MainGame and TitleScreen scenes and checks what the
 * player would see or hear: material names, playing audio sources, UI visibility and text, object
 * positions and the active scene. Each test opens with Load, which begins the named scene and
 * asserts that every line was accepted. Later Lines calls continue the same session, so each
 * assertion depends on all the steps before it, in order.
 */
using ixtador.brasatra.example;
using UnityEngine;
using Xunit;
using static ixtador.brasatra.tests.Play;

namespace ixtador.brasatra.tests
{
    public class PlayTests
    {
        [Fact]
        public void LookingAtAnInteractableWithinReachHighlightsIt()
        {
            // Only the intercom being looked at gets the Highlight material. Looking at Lava
            // restores Wood, and from LavaRoom the intercom stays Wood even when looked at, which
            // the test treats as out of reach.
            Load("MainGame", "look Intercom");
            Assert.Equal("Highlight", Looks("Intercom"));
            Lines("look Lava");
            Assert.Equal("Wood", Looks("Intercom"));
            Lines("goto LavaRoom", "look Intercom");
            Assert.Equal("Wood", Looks("Intercom"));
        }

        [Fact]
        public void UseWorksEveryEnabledUsableOnlyInGameplay()
        {
            // Using the grid panel switches to puzzle input, so the following e on JohnBadge must
            // not take it, and the badge is still found.
            Load("MainGame", "look GridPanel", "press e", "look JohnBadge", "press e");
            Assert.NotNull(GameObject.Find("JohnBadge"));
            Lines("press escape");
            // With this one component disabled, the badge is still taken by its other enabled
            // usables, but PhoneLight stays Off. Compare the fresh load below, where nothing is
            // disabled and the light ends Lit.
            GameObject.Find("JohnBadge").GetComponent<Acion>().enabled = false;
            Lines("press e");
            Assert.Null(GameObject.Find("JohnBadge"));
            Assert.Equal("Off", Looks("PhoneLight"));

            Load("MainGame", "look JohnBadge", "press e");
            Assert.Null(GameObject.Find("JohnBadge"));
            Assert.Equal("Lit", Looks("PhoneLight"));
        }

        [Fact]
        public void ButtonsRaiseTheirChannelsAndListenersAnswer()
        {
            // The waits of one second come between presses. The lever's second use plays UpSpeaker
            // again, so its output alternates between the two speakers, and each one stops the
            // other.
            Load("MainGame", "look NoteButton", "press e");
            Assert.True(Plays("UpSpeaker"));
            Lines("wait 1", "look NoteLever", "press e");
            Assert.True(Plays("DownSpeaker"));
            Assert.False(Plays("UpSpeaker"));
            Lines("wait 1", "press e");
            Assert.True(Plays("UpSpeaker"));
            Lines("look Intercom", "press e");
            Assert.Equal("Lit", Looks("PhoneLight"));
        }

        [Fact]
        public void TakingABadgeSetsItsFlagAndShowsIt()
        {
            // Taking BobBadge shows only Badge_bob and leaves the exit door's hasObject flag
            // false. Only JohnBadge sets that flag.
            Load("MainGame", "look BobBadge", "press e");
            Assert.Null(GameObject.Find("BobBadge"));
            Assert.True(Shown("Badge_bob"));
            Assert.False(Shown("Badge_john"));
            Assert.False(GameObject.Find("ExitDoor").GetComponent<UseObject>().hasObject.Value);
            Lines("look JohnBadge", "press e");
            Assert.True(Shown("Badge_john"));
            Assert.True(GameObject.Find("ExitDoor").GetComponent<UseObject>().hasObject.Value);
        }

        [Fact]
        public void TheExitOpensOnlyWithJohnsBadge()
        {
            // Without John's badge, using the door shows the dialog and keeps MainGame. Once the
            // badge is taken, the same use loads TitleScreen.
            Load("MainGame", "look ExitDoor", "press e");
            Assert.True(Shown("Dialog"));
            Assert.Equal("The exit needs John's badge.", Text("Dialog_message"));
            Assert.Equal("MainGame", Host.ActiveScene);
            Lines("look JohnBadge", "press e", "look ExitDoor", "press e");
            Assert.Equal("TitleScreen", Host.ActiveScene);
        }

        [Fact]
        public void ThePhonePlaysItsMessagesOldestFirst()
        {
            // The intercom and John's badge each queue a phone message before the phone is used.
            // The first use plays Welcome with no beep.
            Load("MainGame", "look Intercom", "press e", "look JohnBadge", "press e", "look Phone", "press e");
            Assert.Contains("Welcome", Text("Dialog_message"));
            Assert.Equal("Welcome", GameObject.Find("Phone").GetComponent<AudioSource>().clip.name);
            Assert.False(Plays("PhoneBeep"));
            // The second use plays JohnThanks, sounds PhoneBeep and leaves PhoneLight Off.
            Lines("press e");
            Assert.Contains("John here", Text("Dialog_message"));
            Assert.Equal("JohnThanks", GameObject.Find("Phone").GetComponent<AudioSource>().clip.name);
            Assert.True(Plays("PhoneBeep"));
            Assert.Equal("Off", Looks("PhoneLight"));
        }

        [Fact]
        public void TheDialogLastsTheClipOrThreeSeconds()
        {
            // A dialog without a clip is still shown at 2.9 s and gone by 3.1 s. The phone's
            // Welcome dialog is shown at 3.9 s and gone by 4.1 s, so it follows its clip instead
            // of the three-second default.
            Load("MainGame", "look ExitDoor", "press e", "wait 2.9");
            Assert.True(Shown("Dialog"));
            Lines("wait 0.2");
            Assert.False(Shown("Dialog"));
            Lines("look Intercom", "press e", "look Phone", "press e", "wait 3.9");
            Assert.True(Shown("Dialog"));
            Lines("wait 0.2");
            Assert.False(Shown("Dialog"));
        }

        [Fact]
        public void SwitchesWriteTheirBitsAndTheMatchingCodeFires()
        {
            // Switch0 alone shows 1 but leaves the light Off. Adding Switch2 turns it Green, so
            // bits 0 and 2 together match the code.
            Load("MainGame", "look Switch0", "press e");
            Assert.Equal("1", Text3D("Switch0").text);
            Assert.Equal("Off", Looks("SwitchLight"));
            Lines("look Switch2", "press e");
            Assert.Equal("1", Text3D("Switch2").text);
            Assert.Equal("Green", Looks("SwitchLight"));
        }

        [Fact]
        public void TheZoneRaisesItsChannelOnceForThePlayerOnly()
        {
            // The intercom is moved into the zone to check that a non-player object does not
            // trigger it. Lava stays at z 40 and the zone stays enabled.
            Load("MainGame");
            var zone = GameObject.Find("LavaRoom").GetComponent<RaiseEventOnEnter>();
            GameObject.Find("Intercom").transform.position = At("LavaRoom");
            Lines("wait 1");
            Assert.Equal(40, At("Lava").z);
            Assert.True(zone.enabled);
            // The player's entry moves the lava and disables the zone.
            Lines("goto LavaRoom", "wait 1");
            Assert.True(At("Lava").z < 40);
            Assert.False(zone.enabled);
            var lava = GameObject.Find("Lava").GetComponent<LavaMovementComponent>();
            lava.play = false;
            // After play is cleared, leaving and re-entering does not set it again, so the channel
            // is raised once.
            Lines("goto Spawn", "goto LavaRoom", "wait 1");
            Assert.False(lava.play);
        }

        [Fact]
        public void TheLavaDriftsCappedThenSettlesAndRises()
        {
            // Two seconds after the zone fires, the lava has kept x 0 and y -2 and moved about
            // half a unit from z 40.
            Load("MainGame", "goto LavaRoom", "goto Spawn", "wait 2");
            Vector3 lava = At("Lava");
            Assert.Equal(0, lava.x);
            Assert.Equal(-2, lava.y);
            Assert.InRange(40 - lava.z, 0.49, 0.52);
            // Solving the note sequence (button, lever, button) brings z to 10 within three
            // seconds. Two seconds later y has risen to -1 while z holds at 10.
            Lines("look NoteButton", "press e", "look NoteLever", "press e", "look NoteButton", "press e", "wait 3");
            Assert.Equal(10, At("Lava").z, 0.01);
            Lines("wait 2");
            Assert.Equal(-1, At("Lava").y, 0.01);
            Assert.Equal(10, At("Lava").z, 0.01);
        }

        [Fact]
        public void VictoryStoresTheTimeAndTheTitleShowsIt()
        {
            // The title is idle for 5 s before Start, yet the stored time falls between 70 and
            // 70.2. Timing therefore starts at the Start click.
            Load("TitleScreen", "wait 5", "click StartButton", "wait 70", "look JohnBadge", "press e", "look ExitDoor", "press e");
            Assert.InRange(Scenes.VictoryTime.Value, 70, 70.2);
            // A zero wait lets the scene change finish before the title's timer text is read; 70 s
            // formats as 01min 10s.
            Lines("wait 0");
            Assert.Equal("TitleScreen", Host.ActiveScene);
            Assert.Equal("01min 10s", Text("Victory_Timer"));
        }
    }
}
