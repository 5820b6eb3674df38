/*
 * Checks the input reader, code and game-state objects directly, built with
 * ScriptableObject.CreateInstance and given private fields through Host.Set. It also checks two
 * phone and dialog edge cases in MainGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static ixtador.brasatra.tests.Play;

namespace ixtador.brasatra.tests
{
    public class RuleTests
    {
        [Fact]
        public void InputReaderRoutesEachMapByGameState()
        {
            Host.Reset();
            var state = ScriptableObject.CreateInstance<GameStateSO>();
            // The reader takes its game state from the _gameStateManager field, injected here.
            var reader = Host.Set(ScriptableObject.CreateInstance<InputReader>(), ("_gameStateManager", state));
            var heard = new List<string>();
            reader.MoveEvent += v => heard.Add("Move " + v);
            reader.LookEvent += v => heard.Add("Look " + v);
            reader.JumpEvent += () => heard.Add("Jump");
            reader.JumpCanceledEvent += () => heard.Add("JumpCanceled");
            reader.SprintEvent += () => heard.Add("Sprint");
            reader.SprintCanceledEvent += () => heard.Add("SprintCanceled");
            reader.UseEvent += () => heard.Add("Use");
            reader.PuzzleMoveEvent += v => heard.Add("PuzzleMove " + v);
            reader.PuzzleExitEvent += () => heard.Add("PuzzleExit");
            reader.PuzzleConfirmEvent += () => heard.Add("PuzzleConfirm");
            // Tap presses and releases each key, one after another.
            void Tap(params string[] keys) => Array.ForEach(keys, k => { Keyboard.current.Press(k); Keyboard.current.Release(k); });

            Tap("d");
            Mouse.current.Move(new Vector2(3, 4));
            Tap("space", "leftShift", "e", "escape", "enter");
            // In gameplay, move and look report the value twice and then zero on release. Jump and
            // sprint each report a cancel, Use reports none, and escape and enter produce nothing.
            Assert.Equal(new[] { "Move (1.00, 0.00)", "Move (1.00, 0.00)", "Move (0.00, 0.00)", "Look (3.00, 4.00)", "Look (3.00, 4.00)",
                "Look (0.00, 0.00)", "Jump", "JumpCanceled", "Sprint", "SprintCanceled", "Use" }, heard);

            heard.Clear();
            // In puzzle state, leftArrow reports one PuzzleMove with no zero on release. Escape
            // and space map to exit and confirm, while e and mouse movement produce nothing.
            reader.EnablePuzzleInput();
            state.UpdateGameState(GameState.Puzzle);
            Tap("leftArrow", "escape", "space", "e");
            Mouse.current.Move(new Vector2(1, 1));
            Assert.Equal(new[] { "PuzzleMove (-1.00, 0.00)", "PuzzleExit", "PuzzleConfirm" }, heard);

            Mouse.current.Press("leftButton");
            // LeftMouseDown reflects the button's current state, so it goes false after release.
            Assert.True(reader.LeftMouseDown());
            Mouse.current.Release("leftButton");
            Assert.False(reader.LeftMouseDown());
        }

        [Fact]
        public void CodeSucceedsOnEveryMatchingWriteAndAnswersPerPosition()
        {
            // With the combination {1, 2}, updateCode(value, position) answers whether the value
            // fits that position. Traced: (1,0) true with no success yet, (5,1) false, (2,1) true
            // and success 1, then (1,0) true again and success 2, because every matching write
            // re-checks the whole code.
            var code = Host.Set(ScriptableObject.CreateInstance<CodeSO>(), ("rightCombination", new[] { 1, 2 }));
            int successes = 0;
            code.OnCombinationSuccess += () => successes++;
            code.Init();
            Assert.True(code.updateCode(1, 0));
            Assert.False(code.updateCode(5, 1));
            Assert.Equal(0, successes);
            Assert.True(code.updateCode(2, 1));
            Assert.True(code.updateCode(1, 0));
            Assert.Equal(2, successes);
        }

        [Fact]
        public void GameStateKeepsItsPreviousStateAndSwapsBack()
        {
            var state = ScriptableObject.CreateInstance<GameStateSO>();
            // The second update to the same state does not overwrite the stored previous state,
            // which stays Gameplay. Each reset then swaps current and previous.
            state.UpdateGameState(GameState.Puzzle);
            state.UpdateGameState(GameState.Puzzle);
            state.ResetToPreviousGameState();
            Assert.Equal(GameState.Gameplay, state.CurrentGameState);
            state.ResetToPreviousGameState();
            Assert.Equal(GameState.Puzzle, state.CurrentGameState);
        }

        [Fact]
        public void ThePhoneOnAnEmptyQueueOnlySaysSo()
        {
            // With no queued message, using the phone only beeps. No clip plays and no dialog is
            // shown.
            Load("MainGame", "look Phone", "press e");
            Assert.True(Plays("PhoneBeep"));
            Assert.False(Plays("Phone"));
            Assert.False(Shown("Dialog"));
        }

        [Fact]
        public void ANewerDialogMessageOutlivesTheOldTimer()
        {
            // The exit dialog's three-second timer would end 1 s after the phone is used. The
            // phone's dialog is still shown 1.5 s after that use and hidden by 4.1 s, so the older
            // timer does not close the newer message.
            Load("MainGame", "look Intercom", "press e", "look ExitDoor", "press e", "wait 2", "look Phone", "press e");
            Assert.Contains("Welcome", Text("Dialog_message"));
            Lines("wait 1.5");
            Assert.True(Shown("Dialog"));
            Lines("wait 2.6");
            Assert.False(Shown("Dialog"));
        }
    }
}
