/*
 * Drives the snake game's form through its own menu items, timer handlers and key handler to check
 * play, scoring, the end-of-game messages and the settings dialogs. Play wraps each test so the
 * form's timers are stopped and the form is disposed, and Start gives a stopped game with only the
 * snake on the field, so each Tick makes exactly one move. Field cells hold positive numbers for
 * snake segments counted from the head, -1 for apples and -2 for barriers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using hw_60;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Tests
{
    // Jobs 18-21: the snake game, through its own form and menu.
    public class PythonTests
    {
        /// <summary>
        /// Counts the field cells whose contents match the predicate, such as c &gt; 0 for snake
        /// segments.
        /// </summary>
        static int Count(Python python, Func<int, bool> contents) =>
            python.ArrayStruct.Cast<Python.MyStruct>().Count(cell => contents(cell.contents));

        static void Click(Python python, string item) => Gui.Get<ToolStripMenuItem>(python, item).PerformClick();

        /// <summary>
        /// Calls the move timer's handler directly, so a test makes one step per call instead of
        /// waiting for the timer.
        /// </summary>
        static void Tick(Python python) => Gui.Call(python, "MoveTimer_Tick", null, EventArgs.Empty);

        static void Key(Python python, Keys key) => Gui.Call(python, "OnKeyDown", new KeyEventArgs(key));

        /// <summary>
        /// A game counts as running only when both the move timer and the time timer are enabled.
        /// </summary>
        static bool Running(Python python) => Gui.Get<Timer>(python, "MoveTimer").Enabled && Gui.Get<Timer>(python, "TimeTimer").Enabled;

        // Runs a test on a new game form; its timers are stopped at the end, so that they don't
        // go on ticking behind the later tests.
        static void Play(Action<Python> test)
        {
            var python = new Python();
            try { test(python); }
            finally
            {
                // Stopping before disposing runs even when the test fails, so a failed test leaves
                // no live timers.
                Click(python, "stopgame");
                python.Dispose();
            }
        }

        // Starts a new game with its timers stopped, so that the test makes the moves, and its
        // apples and barriers taken away.
        static Python Start(Python python)
        {
            Click(python, "newgame");
            Click(python, "stopgame");
            Assert.False(Running(python));
            // Without this step, randomly placed apples or barriers could lie in the snake's path
            // and change the outcome of later moves.
            Clear(python);
            return python;
        }

        /// <summary>
        /// Any negative cell becomes empty; snake cells, which are positive, are left as they are.
        /// </summary>
        static void Clear(Python python)
        {
            for (int i = 0; i < python.ArrayStruct.GetLength(0); i++)
                for (int j = 0; j < python.ArrayStruct.GetLength(1); j++)
                    if (python.ArrayStruct[i, j].contents < 0) python.ArrayStruct[i, j].contents = 0;
        }

        /// <summary>
        /// Reads row 10 from column `from` to column `to`, inclusive; for example, Row(python, 10,
        /// 13) returns four cells.
        /// </summary>
        static int[] Row(Python python, int from, int to) =>
            Enumerable.Range(from, to - from + 1).Select(i => python.ArrayStruct[i, 10].contents).ToArray();

        [Fact]
        public void NewGamePlacesTheSnakeApplesAndBarriers()
        {
            Play(python =>
            {
                python.CountApplesOnField = 3;
                python.CountBarriersOnField = 4;
                Click(python, "newgame");
                Assert.True(Running(python));
                // The new snake sits at columns 11 to 13 with its tail (3) at 11 and its head (1)
                // at 13, and column 10 is empty.
                Assert.Equal(new[] { 0, 3, 2, 1 }, Row(python, 10, 13));
                Assert.Equal(3, Count(python, c => c > 0));
                Assert.Equal(3, Count(python, c => c == -1));
                Assert.Equal(4, Count(python, c => c == -2));
            });
        }

        [Fact]
        public void MovesEatsAndSteers()
        {
            Play(python =>
            {
                Start(python);
                Tick(python);
                // One tick shifts the whole snake one column right, so the head is now at column
                // 14.
                Assert.Equal(new[] { 0, 3, 2, 1 }, Row(python, 11, 14));
                // An apple is placed right in front of the head, so the next tick eats it.
                python.ArrayStruct[15, 10].contents = -1;
                Tick(python);
                // One apple is worth 2 points, while label4 shows the apple count of 1.
                Assert.Equal(2, Gui.Get<int>(python, "Points"));
                Assert.Equal("1", Gui.Get<Label>(python, "label4").Text);
                Clear(python);
                Key(python, Keys.Down);
                Tick(python);
                // After a Down turn the head moves from (15,10) to (15,11). The snake has grown to
                // four segments, numbered 4, 3 and 2 along the row, because of the apple eaten
                // earlier.
                Assert.Equal(new[] { 4, 3, 2 }, Row(python, 13, 15));
                Assert.Equal(1, python.ArrayStruct[15, 11].contents);
                Assert.Equal(4, Count(python, c => c > 0));
            });
        }

        // Moves until the game ends; returns the message shown then.
        static string Crash(Python python, Keys key, int moves)
        {
            var shown = new List<string>();
            Key(python, key);
            // The loop stops at the first message the handler records, or after `moves` ticks.
            // Single then requires that exactly one message was shown.
            Gui.Modal(() => { for (int i = 0; i < moves && shown.Count == 0; i++) Tick(python); }, Gui.Answer(DialogResult.OK, shown));
            return shown.Single();
        }

        [Theory]
        [InlineData(Keys.Up)]
        [InlineData(Keys.Down)]
        [InlineData(Keys.Right)]
        public void WallEndsTheGameBeforeTheHeadEntersIt(Keys key)
        {
            Play(python =>
            {
                // Up, Down and Right all run straight into the edge within 100 moves; the score is
                // 0 because Start removed every apple.
                Assert.StartsWith("Вы проиграли! За игру вы набрали 0 очков", Crash(Start(python), key, 100));
                int columns = python.ArrayStruct.GetLength(0), lines = python.ArrayStruct.GetLength(1);
                // Every border cell must still be empty, which shows the head stopped before it
                // entered the outer ring.
                for (int i = 0; i < columns; i++)
                    for (int j = 0; j < lines; j++)
                        if (i == 0 || j == 0 || i == columns - 1 || j == lines - 1) Assert.Equal(0, python.ArrayStruct[i, j].contents);
            });
        }

        [Fact]
        public void BarrierOrOwnBodyEndTheGame()
        {
            Play(python =>
            {
                Start(python);
                // A barrier is placed directly in front of the head at (13,10).
                python.ArrayStruct[14, 10].contents = -2;
                Assert.StartsWith("Вы проиграли!", Crash(python, Keys.Right, 1));
                // The snake is unchanged at columns 11 to 13, so the collision ends the game
                // before the move is made.
                Assert.Equal(new[] { 3, 2, 1 }, Row(python, 11, 13));
            });
            // A single Left step turns the head at column 13 back onto its own segment at column
            // 12.
            Play(python => Assert.StartsWith("Вы проиграли!", Crash(Start(python), Keys.Left, 1)));
        }

        [Theory]
        [InlineData(20, "Вы выиграли! За игру вы набрали 20 очков, съели яблок: 10 за время:00:03:00!")]
        [InlineData(18, "Вы проиграли! За игру вы набрали 18 очков, съели яблок: 9 за время: 00:03:00!")]
        public void After180SecondsTenApplesWin(int points, string message)
        {
            Play(python =>
            {
                Start(python);
                var shown = new List<string>();
                Gui.Set(python, "Points", points);
                Gui.Set(python, "Seconds", 178);
                // One tick takes Seconds from 178 to 179, shown as 00:02:59. The next tick reaches
                // 180 and the end-of-game message appears.
                Gui.Call(python, "TimeTimer_Tick", null, EventArgs.Empty);
                Assert.Equal("00:02:59", Gui.Get<Label>(python, "label2").Text);
                Gui.Modal(() => Gui.Call(python, "TimeTimer_Tick", null, EventArgs.Empty), Gui.Answer(DialogResult.OK, shown));
                Assert.Equal(new[] { message }, shown);
            });
        }

        [Fact]
        public void NewGameDuringAGameAsksFirst()
        {
            Play(python =>
            {
                var shown = new List<string>();
                Click(python, "newgame");
                Gui.Set(python, "Points", 6);
                Gui.Set(python, "Seconds", 42);
                // A snapshot of every cell, compared after the dialog is cancelled to prove the
                // field was not touched.
                int[] field = python.ArrayStruct.Cast<Python.MyStruct>().Select(c => c.contents).ToArray();
                Gui.Modal(() => Click(python, "newgame"), Gui.Answer(DialogResult.Cancel, shown));
                Assert.Equal(new[] { "Вы действительно хотите начать новую игру?" }, shown);
                Assert.True(Running(python));
                Assert.Equal(6, Gui.Get<int>(python, "Points"));
                Assert.Equal(42, Gui.Get<int>(python, "Seconds"));
                Assert.Equal(field, python.ArrayStruct.Cast<Python.MyStruct>().Select(c => c.contents));

                // Confirming the dialog resets points and time to zero and places a fresh snake at
                // columns 11 to 13.
                Gui.Modal(() => Click(python, "newgame"), Gui.Answer(DialogResult.OK, shown));
                Assert.True(Running(python));
                Assert.Equal(0, Gui.Get<int>(python, "Points"));
                Assert.Equal(0, Gui.Get<int>(python, "Seconds"));
                Assert.Equal(new[] { 3, 2, 1 }, Row(python, 11, 13));
            });
        }

        // How the painters of the first apple's cell draw it.
        static Color[] Apple(Python python)
        {
            // The index counts cells of the flattened field in row-major order, which is the order
            // Cast uses to walk a rectangular array.
            int at = Array.FindIndex(python.ArrayStruct.Cast<Python.MyStruct>().ToArray(), cell => cell.contents == -1);
            PictureBox[,] cells = Gui.Get<PictureBox[,]>(python, "PictureArray");
            // Splits the flat index back into two indices; for example, with 20 cells per row,
            // index 45 becomes [2,5].
            PictureBox apple = cells[at / cells.GetLength(1), at % cells.GetLength(1)];
            using (var picture = new Bitmap(10, 10))
            {
                using (Graphics g = Graphics.FromImage(picture)) Gui.Call(apple, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 10, 10)));
                // Returns the 100 pixels row by row: p=13 reads pixel x=3, y=1.
                return Enumerable.Range(0, 100).Select(p => picture.GetPixel(p % 10, p / 10)).ToArray();
            }
        }

        [Fact]
        public void NewGameDrawsItsApplesAsTheFirstGameDid()
        {
            Play(python =>
            {
                Click(python, "newgame");
                Color[] first = Apple(python);
                // The second new game comes during a running game, so its confirmation dialog is
                // answered with OK.
                Gui.Modal(() => Click(python, "newgame"), Gui.Answer(DialogResult.OK, new List<string>()));
                Assert.Equal(first, Apple(python));
            });
        }

        // A new game heads right whatever way the last one went, and every arrow pressed steers it.
        [Theory]
        [InlineData(Keys.Left, new[] { Keys.Down, Keys.Left }, 13, 11)]
        [InlineData(Keys.Up, new[] { Keys.Up }, 14, 9)]
        public void NewGameAfterAGameEndedHeadingLeftOrUp(Keys last, Keys[] steer, int headX, int headY)
        {
            Play(python =>
            {
                // The first game ends while heading left or up, which is the direction a new game
                // must not carry over.
                Crash(Start(python), last, 100);
                Gui.Modal(() => Start(python), Gui.Answer(DialogResult.OK, new List<string>()));
                Gui.Modal(() =>
                {
                    Tick(python);
                    // In the Left case, the tick moves the head to (14,10), Down moves it to
                    // (14,11) and Left moves it to (13,11). In the Up case, the head goes from
                    // (14,10) to (14,9).
                    foreach (Keys key in steer) { Key(python, key); Tick(python); }
                });
                Assert.Equal(1, python.ArrayStruct[headX, headY].contents);
            });
        }

        [Fact]
        public void StopAndExit()
        {
            var python = new Python();
            // The form is shown here because, unlike the other tests, this one checks that Exit
            // closes and disposes the form.
            python.Show();
            Click(python, "newgame");
            Click(python, "stopgame");
            Assert.False(Running(python));
            Click(python, "exit");
            // Exit's effect is checked only after Gui.Pump, which comes between the click and the
            // IsDisposed check.
            Gui.Pump();
            Assert.True(python.IsDisposed);
        }

        /// <summary>
        /// Builds a dialog handler that enters `count` into the text box and presses OK.
        /// </summary>
        static Action<Form> Type(string count) => dialog =>
        {
            Gui.Get<TextBox>(dialog, "textBox_count").Text = count;
            Gui.Get<Button>(dialog, "button_ok").PerformClick();
        };

        [Fact]
        public void ApplesDialogTakesAWholeNumberFrom1To20()
        {
            Play(python =>
            {
                var shown = new List<string>();
                Action<Form> answer = Gui.Answer(DialogResult.OK, shown);
                // The inputs "0", "abc" and "21" each bring up the same error message, answered by
                // one of the three extra handlers; only "7" is accepted.
                Gui.Modal(() => Click(python, "amount"), dialog => { Type("0")(dialog); Type("abc")(dialog); Type("21")(dialog); Type("7")(dialog); },
                    answer, answer, answer);
                Assert.Equal(Enumerable.Repeat("Введите целое число от 1 до 20.", 3), shown);
                Assert.Equal(7, python.CountApplesOnField);
                // The setting applies to the next new game, which then places 7 apples.
                Click(python, "newgame");
                Assert.Equal(7, Count(python, c => c == -1));
            });
        }

        [Fact]
        public void BarriersDialogSetsTheNextGamesBarriers()
        {
            Play(python =>
            {
                // The barrier count goes through the same kind of dialog as the apple count, under
                // its own menu item.
                Gui.Modal(() => Click(python, "amount2"), Type("12"));
                Click(python, "newgame");
                Assert.Equal(12, Count(python, c => c == -2));
            });
        }

        [Fact]
        public void RulesDialog()
        {
            Play(python =>
            {
                string rules = null;
                Gui.Modal(() => Click(python, "rules"), dialog =>
                {
                    rules = Gui.Get<Label>(dialog, "label1").Text;
                    Gui.Get<Button>(dialog, "button_ok").PerformClick();
                });
                // The rules text shown in the dialog has to mention the 180-second limit that
                // After180SecondsTenApplesWin checks.
                Assert.Contains("180 секунд", rules);
            });
        }
    }
}
