/*
 * Runs a snake game in a Windows Forms window, with apples to eat and fixed obstacles. A grid of
 * cell codes in ArrayStruct is the game state, and a matching grid of small PictureBox controls
 * shows it: each cell is drawn by whichever Paint handler is attached at the moment. The
 * constructor builds both grids, and the New Game menu item places the snake, apples and barriers
 * and starts two timers. On each move tick, Checkup tests the cell ahead of the head, and then
 * MoveTimer_Tick renumbers the body; the second timer counts seconds up to the time limit. Arrow
 * keys only change the direction flags that both tick methods read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace hw_60
{
    /// <summary>
    /// Main form. It holds all game state in fields that the menu handlers, the timer ticks and the
    /// key handler share; the handlers all run on the UI thread.
    /// </summary>
    public class Python : Form
    {
        private IContainer components = null;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem game;
        private ToolStripMenuItem newgame;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem exit;
        private ToolStripMenuItem tuning;
        private ToolStripMenuItem amount;
        private ToolStripMenuItem rules;
        private ToolStripMenuItem amount2;
        private ToolStripMenuItem stopgame;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        /// <summary>
        /// Cell codes indexed [column, line]: 0 is empty, -1 is an apple, -2 is a barrier, and a
        /// positive value is a snake segment numbered from the head (1) to the tail
        /// (CountPartPython).
        /// </summary>
        public MyStruct[,] ArrayStruct;
        int Column;  // Columns;
        int Line;    // Lines;
        Label Time;
        Label ApplesEat;
        /// <summary>
        /// Side of one grid cell in pixels; it sets the grid size, each PictureBox size and the
        /// drawing sizes in the painters.
        /// </summary>
        int WidthPython = 10;
        int CountPartPythonStart = 3;
        /// <summary>
        /// Current snake length, which is also the code held by the tail cell; a new game resets it
        /// to CountPartPythonStart, and each eaten apple adds one.
        /// </summary>
        int CountPartPython = 0;
        int MaxPartakeApples = 10;
        /// <summary>
        /// Public, and read only when a new game places items, so a changed value takes effect at
        /// the next New Game.
        /// </summary>
        public int CountApplesOnField = 1;
        public int CountBarriersOnField = 1;
        /// <summary>
        /// Negative codes keep apples and barriers apart from segment numbers, which are always
        /// positive.
        /// </summary>
        int Apple = -1;
        int Barrier = -2;
        int Empty = 0;
        /// <summary>
        /// Two points per apple, so the apple count shown anywhere is Points / 2.
        /// </summary>
        int Points = 0;
        /// <summary>
        /// Milliseconds between snake moves.
        /// </summary>
        int Speed = 700;
        int Seconds = 0;
        /// <summary>
        /// Length of a game in seconds; when the clock reaches it, TimeTimer_Tick decides win or
        /// loss by MaxPartakeApples.
        /// </summary>
        int MaxSeconds = 180;
        /// <summary>
        /// Direction flags: after New Game exactly one is true, because OnKeyDown sets one and
        /// clears the other three.
        /// </summary>
        bool flagUp = false;
        bool flagDown = false;
        bool flagLeft = false;
        bool flagRight = false;
        /// <summary>
        /// Set by the first New Game and never cleared, so each later New Game first asks for
        /// confirmation.
        /// </summary>
        bool flagGameStart = false;
        CountApples DialogApples;
        CountBarrier DialogBarrier;
        Rules DialogRules;
        /// <summary>
        /// Aliases to the designer menu items; Initialize assigns them and attaches the click
        /// handlers.
        /// </summary>
        ToolStripMenuItem NewGame;
        ToolStripMenuItem StopGame;
        ToolStripMenuItem Exit;
        ToolStripMenuItem AmountApples;
        ToolStripMenuItem AmountBarriers;
        ToolStripMenuItem Rules;
 

        /// <summary>
        /// Built from the form size after InitializeComponent, with the form height as the
        /// rectangle width and the form width as its height, so Line comes from the height and
        /// Column from the width.
        /// </summary>
        Rectangle GameField;
        PictureBox[,] PictureArray;
        Timer MoveTimer;
        Timer TimeTimer;
        /// <summary>
        /// Shared by all the Paint handlers; each handler overwrites both before drawing.
        /// </summary>
        Brush brush;
        Graphics g;
        
        /// <summary>
        /// Releases the designer's component container before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region

        /// <summary>
        /// Designer layout of the menu and the four labels; label2 and label4 later become the Time
        /// and ApplesEat displays, and the menu clicks are wired in Initialize, not here.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.game = new System.Windows.Forms.ToolStripMenuItem();
            this.newgame = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exit = new System.Windows.Forms.ToolStripMenuItem();
            this.tuning = new System.Windows.Forms.ToolStripMenuItem();
            this.amount = new System.Windows.Forms.ToolStripMenuItem();
            this.amount2 = new System.Windows.Forms.ToolStripMenuItem();
            this.rules = new System.Windows.Forms.ToolStripMenuItem();
            this.stopgame = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.game,
            this.tuning,
            this.rules});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(392, 24);
            this.menuStrip1.TabIndex = 5;
            this.menuStrip1.Text = "00:00:00";
            // 
            // game
            // 
            this.game.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newgame,
            this.stopgame,
            this.toolStripMenuItem1,
            this.exit});
            this.game.Name = "game";
            this.game.Size = new System.Drawing.Size(45, 20);
            this.game.Text = "Игра";
            // 
            // newgame
            // 
            this.newgame.Name = "newgame";
            this.newgame.Size = new System.Drawing.Size(169, 22);
            this.newgame.Text = "Новая игра";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(166, 6);
            // 
            // exit
            // 
            this.exit.Name = "exit";
            this.exit.Size = new System.Drawing.Size(169, 22);
            this.exit.Text = "Выход";
            // 
            // tuning
            // 
            this.tuning.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.amount,
            this.amount2});
            this.tuning.Name = "tuning";
            this.tuning.Size = new System.Drawing.Size(79, 20);
            this.tuning.Text = "Настройки";
            // 
            // amount
            // 
            this.amount.Name = "amount";
            this.amount.Size = new System.Drawing.Size(230, 22);
            this.amount.Text = "Количество яблок...";
            // 
            // amount2
            // 
            this.amount2.Name = "amount2";
            this.amount2.Size = new System.Drawing.Size(230, 22);
            this.amount2.Text = "Количество препятствий...";
            // 
            // rules
            // 
            this.rules.Name = "rules";
            this.rules.Size = new System.Drawing.Size(66, 20);
            this.rules.Text = "Правила";
            // 
            // stopgame
            // 
            this.stopgame.Name = "stopgame";
            this.stopgame.Size = new System.Drawing.Size(169, 22);
            this.stopgame.Text = "Остановить игру";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(12, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 15);
            this.label1.TabIndex = 6;
            this.label1.Text = "Время:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(72, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "00:00:00";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(171, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 15);
            this.label3.TabIndex = 8;
            this.label3.Text = "Яблоки:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(237, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "0";
            // 
            // Python
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 393);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Python";
            this.Text = "Питон";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Order matters: InitializeArray needs the form size that InitializeComponent sets, and
        /// InitializePictureArray places its boxes at the points InitializeArray computed. No game
        /// runs until New Game is chosen.
        /// </summary>
        public Python()
        {
            InitializeComponent();
            InitializeArray();
            InitializePictureArray();
            Initialize();
        }
        // Инициализация массива.
        private void InitializeArray()
        {
            // For example, a form 400 pixels wide gives a GameField height of 370, which is 37
            // columns of 10 pixels.
            GameField = new Rectangle(10, 10, Height - 90, Width - 30);
            // Integer division drops any part of a cell, so the grid never runs past GameField.
            Line = GameField.Width / WidthPython;
            Column = GameField.Height / WidthPython;
            ArrayStruct = new MyStruct[Column, Line];
            for (int i = 0; i < Column; i++)
            {
                for (int j = 0; j < Line; j++)
                {
                    ArrayStruct[i, j].contents = Empty;
                    // Column i goes to x = (i+1)·10 and line j to y = (j+5)·10, so the grid starts
                    // 10 pixels from the left and 50 from the top, below the menu and the time and
                    // apple labels.
                    ArrayStruct[i, j].point = new Point((i+1) * WidthPython, (j+5) * WidthPython);
                }
            }          
        }
        // Инициализация массива PictureBox.
        private void InitializePictureArray()
        {
            // Each interior box keeps exactly one body painter attached while hidden; later code
            // swaps painters on these boxes and shows or hides them, but never makes new ones.
            PictureArray = new PictureBox[Column, Line];
            for (int j = 0; j < Line; j++)
            {
                for (int i = 0; i < Column; i++)
                {
                    PictureArray[i, j] = new PictureBox();
                    PictureArray[i, j].Location = ArrayStruct[i, j].point;                        
                    PictureArray[i, j].Size = new Size(WidthPython, WidthPython);
                    // The outer ring of cells is the wall: always visible, drawn by the contour
                    // painter, and never entered, because Checkup ends the game at indices 0 and
                    // Column-1 or Line-1.
                    if (i == 0 | i == Column - 1 | j == 0 | j == Line - 1)
                    {
                        PictureArray[i, j].Visible = true;
                        PictureArray[i, j].Paint += new PaintEventHandler(PictureArray_PaintContour);
                    }
                    else
                    {
                        PictureArray[i, j].Paint += new PaintEventHandler(PictureArray_Paint);
                        PictureArray[i, j].Visible = false;
                    }
                    Controls.Add(PictureArray[i, j]);
                }
            }
        }
        // Расстановка случайно выбранных яблок на игровом поле.
        private void InitializeAppels()
        {
            int count = 0;
            Random Random = new Random();
            do
            {
                // Next(Line - 2) + 1 picks 1 through Line-2, so items land only inside the wall;
                // here x is the line index and y the column index, matching the [y, x] access
                // below.
                int x = Random.Next(Line - 2) + 1;
                int y = Random.Next(Column - 2) + 1;
                // An occupied cell is skipped and another draw is made, so the loop repeats until
                // the requested number of empty cells have apples.
                if (ArrayStruct[y, x].contents == Empty)
                {
                    ArrayStruct[y, x].contents = Apple;
                    // The cell changes from the body painter to the apple painter, so the box
                    // stops drawing a segment once shown.
                    PictureArray[y, x].Paint -= new PaintEventHandler(PictureArray_Paint);
                    PictureArray[y, x].Paint += new PaintEventHandler(PictureArray_PaintApples);
                    PictureArray[y, x].Visible = true;
                    PictureArray[y, x].BackColor = SystemColors.Control;
                    count++;
                }
            } while (count != CountApplesOnField);
        }
        // Расстановка на игровом поле случайно выбранных препятствий.
        private void InitializeBarriers()
        {
            // Same random placement as apples, but a barrier keeps its code for the whole game,
            // and Checkup treats it like any non-empty cell ahead of the head.
            int count = 0;
            Random Random = new Random();
            do
            {
                int x = Random.Next(Line - 2) + 1;
                int y = Random.Next(Column - 2) + 1;
                if (ArrayStruct[y, x].contents == Empty)
                {
                    ArrayStruct[y, x].contents = Barrier;
                    PictureArray[y, x].Paint -= new PaintEventHandler(PictureArray_Paint);
                    PictureArray[y, x].Paint += new PaintEventHandler(PictureArray_PaintBarriers);
                    PictureArray[y, x].Visible = true;
                    count++;
                }

            } while (count != CountBarriersOnField);
        }
        // Устанавливаются настройки игрового поля.
        private void Initialize()
        {              
            // Only attaches handlers and builds the timers; nothing is placed on the grid until
            // OnNewGame.
            NewGame = newgame;
            NewGame.Click += new EventHandler(OnNewGame);
            StopGame = stopgame;
            StopGame.Click += new EventHandler(OnStopGame);
            Exit = exit;
            Exit.Click += new EventHandler(OnExit);
            AmountApples = amount;
            AmountApples.Click += new EventHandler(OnAmountApples);
            AmountBarriers = amount2;
            AmountBarriers.Click += new EventHandler(OnAmountBarriers);
            Rules = rules;
            Rules.Click += new EventHandler(OnRules);
            // A Windows Forms timer, so MoveTimer_Tick runs on the UI thread between other events;
            // one move every Speed (700) milliseconds.
            MoveTimer = new Timer();
            MoveTimer.Interval = Speed;
            MoveTimer.Tick += new EventHandler(MoveTimer_Tick);
            TimeTimer = new Timer();
            TimeTimer.Interval = 1000;
            TimeTimer.Tick += new EventHandler(TimeTimer_Tick);
            // The designer labels become the clock and the apple-count display that the ticks
            // update.
            Time = label2;
            ApplesEat = label4;
        }
        // Основной метод. Создается объект главной формы и запускается цикл обработки сообщений.
        static void Main()
        {
            // Runs the message loop until Application.Exit or the window closes.
            Application.Run(new Python());
        }
        // Начало игры. Обработка пунктов меню: Новая игра; Прекратить начатую игру и начать новую.
        private void OnNewGame(Object obj, EventArgs ea)
        {
            // b counts the segments placed so far; HeadX and HeadY are the column just left of the
            // first segment and the line the snake starts on.
            int b = 0;
            int HeadX = 10;
            int HeadY = 10;
            // On a second or later game the timers are paused while the question is open, so the
            // snake does not move behind the dialog.
            if (flagGameStart)
            {
                bool running = MoveTimer.Enabled;
                MoveTimer.Stop();
                TimeTimer.Stop();
                if (MessageBox.Show("Вы действительно хотите начать новую игру?", "Вопрос", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    for (int j = 0; j < Line; j++)
                    {
                        for (int i = 0; i < Column; i++)
                        {
                            if (i == 0 | i == Column - 1 | j == 0 | j == Line - 1)
                            {
                                PictureArray[i, j].Visible = true;
                            }
                            else
                            {
                                // Every interior cell goes back to the body painter alone: the
                                // head, apple and barrier painters of the last game are taken off.
                                PictureArray[i, j].Paint -= new PaintEventHandler(PictureArray_PaintHead);
                                PictureArray[i, j].Paint -= new PaintEventHandler(PictureArray_PaintApples);
                                PictureArray[i, j].Paint -= new PaintEventHandler(PictureArray_PaintBarriers);
                                PictureArray[i, j].Paint -= new PaintEventHandler(PictureArray_Paint);
                                // Removing a handler that is not attached does nothing, so
                                // removing and then adding PictureArray_Paint leaves exactly one
                                // body painter whether or not it was there.
                                PictureArray[i, j].Paint += new PaintEventHandler(PictureArray_Paint);
                                PictureArray[i, j].Visible = false;
                                PictureArray[i, j].Invalidate();
                            }
                        }
                    }
                }
                else
                {
                    // Cancel leaves the game as it was: the timers go on only if they were running.
                    MoveTimer.Enabled = TimeTimer.Enabled = running;
                    return;
                }
            }
            // Codes on every cell are rewritten below, so apples and barriers from the previous
            // game are cleared here even though their boxes were hidden above.
            Points = 0;
            CountPartPython = CountPartPythonStart;
            Seconds = 0;
            for (int j = 0; j < Line; j++)
            {
                for (int i = 0; i < Column; i++)
                {
                    if (j == HeadY && i > HeadX && i < HeadX + CountPartPython + 1)
                    {
                        // Codes run from CountPartPython down: column 11 gets 3 (tail), 12 gets 2,
                        // and 13 gets 1 (head), so the head is at the right end and the starting
                        // direction is right.
                        ArrayStruct[i, j].contents = CountPartPython - b;
                        if (ArrayStruct[i, j].contents == 1)
                        {
                            PictureArray[i, j].Paint -= new PaintEventHandler(PictureArray_Paint);
                            PictureArray[i, j].Paint += new PaintEventHandler(PictureArray_PaintHead);
                        }
                        PictureArray[i, j].Visible = true;
                        PictureArray[i, j].Invalidate();
                        b++;
                    }
                    else
                    {
                        ArrayStruct[i, j].contents = 0;
                    }
                }
            }
            // Rightward start matches the head being the rightmost segment; any other direction
            // would need the cells to be numbered differently.
            flagRight = true;
            flagUp = flagDown = flagLeft = false;
            flagGameStart = true;
            // Apples go first, so barriers fill only cells still empty after both the snake and
            // the apples are placed.
            InitializeAppels();
            InitializeBarriers();
            // Formats as hours:minutes:seconds, which is why the label shows 00:00:00 at the
            // start.
            Time.Text = Convert.ToString(TimeSpan.FromSeconds(Seconds));
            ApplesEat.Text = Convert.ToString(Points / 2);
            // The arrow keys go to the form again: under Mono a question box opened from the menu
            // can leave the keyboard focus nowhere when it closes.
            Focus();
            MoveTimer.Start();
            TimeTimer.Start();
        }
        // Обработка пункта меню Стоп.
        private void OnStopGame(Object obj, EventArgs ea)
        {
            // Pauses without touching the grid; New Game is the only way to resume, and it asks
            // before resetting.
            MoveTimer.Stop();
            TimeTimer.Stop();
        }
        // Обработка пункта меню Выход.
        private void OnExit(Object obj, EventArgs ea)
        {
            MoveTimer.Stop();
            TimeTimer.Stop();
            // Timers are stopped first so no tick runs while the application shuts down.
            Application.Exit();
        }
        // Обработка пункта меню Количество яблок...
        private void OnAmountApples(Object obj, EventArgs ea)
        {
            // Passes this form so the dialog can reach it; the dialog is modal and disposed as
            // soon as it closes.
            DialogApples = new CountApples(this);
            DialogApples.ShowDialog(this);
            DialogApples.Dispose();
        }
        // Обработка пункта меню Количество препятствий...
        private void OnAmountBarriers(Object obj, EventArgs ea)
        {
            DialogBarrier = new CountBarrier(this);
            DialogBarrier.ShowDialog(this);
            DialogBarrier.Dispose();
        }
        // Обработка пункта меню Правила.
        private void OnRules(Object obj, EventArgs ea)
        {
            DialogRules = new Rules();
            DialogRules.ShowDialog(this);
            DialogRules.Dispose();
        }
        // Окрашивает заулы в зеленный цвет, представлен как питон. 
        private void PictureArray_Paint(object obj, PaintEventArgs p)
        {
            // Body segment: a green disc with a small yellow-green dot at the centre of the
            // 10-pixel cell.
            brush = Brushes.Green;
            g = p.Graphics;
            g.FillEllipse(brush, 0, 0, WidthPython, WidthPython);
            brush = Brushes.YellowGreen;
            g.FillEllipse(brush, WidthPython / 2 - 2, WidthPython / 2 - 2, 4, 4);
        }
        // Окрашивает в коричневый цвет, голова питона. 
        private void PictureArray_PaintHead(Object obj, PaintEventArgs p)
        {
            brush = Brushes.Brown;
            g = p.Graphics;
            g.FillEllipse(brush, 0, 0, WidthPython, WidthPython);
            brush = Brushes.Tomato;
            g.FillEllipse(brush, WidthPython / 2 - 2, WidthPython / 2 - 2, 4, 4);
        }
        // Окрашивает контур цветом. 
        private void PictureArray_PaintContour(Object obj, PaintEventArgs p)
        {
            // Wall cells are filled as full squares in the desktop system colour.
            brush = SystemBrushes.Desktop;
            g = p.Graphics;
            g.FillRectangle(brush, new Rectangle(0, 0, WidthPython, WidthPython));
        }
        // Окрашивает яблоко, устанавливает черенок.
        private void PictureArray_PaintApples(Object obj, PaintEventArgs p)
        {
            // Apple: a yellow disc inset by one pixel, with a small green oval at the top.
            brush = Brushes.Yellow;
            g = p.Graphics;
            g.FillEllipse(brush, 1, 1, WidthPython - 1, WidthPython - 1);
            brush = Brushes.Green;
            g.FillEllipse(brush, WidthPython / 2, 0, 2, 4);
        }

        private void PictureArray_PaintBarriers(Object obj, PaintEventArgs p)
        {
            // Barrier: a disc in the same desktop colour as the wall, so it reads as part of the
            // wall.
            brush = SystemBrushes.Desktop;
            g = p.Graphics;
            g.FillEllipse(brush, 0, 0, WidthPython, WidthPython);
        }
        // Метод отвечает за движение питона.
        private void MoveTimer_Tick(Object obj, EventArgs ea)
        {
            // The scan visits every cell, and the new head written ahead may be visited later in
            // the same loop; this flag makes sure only the first cell found with code 1 is moved.
            bool flagTick = false;
            // Checkup runs before anything changes, so a losing move never alters the grid.
            if (Checkup())
            {
                for (int j = 0; j < Line; j++)
                {
                    for (int i = 0; i < Column; i++)
                    {
                        // Поиск головы питона.
                        if (ArrayStruct[i, j].contents == 1 & !flagTick)
                        {
                            flagTick = true;
                            // The old head becomes segment 2 now, and being already visited it is
                            // not incremented again in this scan.
                            ArrayStruct[i, j].contents++;
                            if (flagLeft)
                            {
                                // The apple is handled before the cell is overwritten with 1;
                                // ReplaceApple raises the score and the length and puts a new
                                // apple elsewhere.
                                if (ArrayStruct[i - 1, j].contents == Apple)
                                {
                                    ReplaceApple(i - 1, j);
                                }
                                // Left and right change the column index i; down and up change the
                                // line index j.
                                ArrayStruct[i - 1, j].contents = 1;
                                PictureArray[i - 1, j].Paint -= new PaintEventHandler(PictureArray_Paint);
                                PictureArray[i - 1, j].Paint += new PaintEventHandler(PictureArray_PaintHead);
                                PictureArray[i - 1, j].Visible = true;
                                PictureArray[i - 1, j].Invalidate();
                            }
                            else if (flagRight)
                            {
                                if (ArrayStruct[i + 1, j].contents == Apple)
                                {
                                    ReplaceApple(i + 1, j);
                                }
                                ArrayStruct[i + 1, j].contents = 1;
                                PictureArray[i + 1, j].Paint -= new PaintEventHandler(PictureArray_Paint);
                                PictureArray[i + 1, j].Paint += new PaintEventHandler(PictureArray_PaintHead);
                                PictureArray[i + 1, j].Visible = true;
                                PictureArray[i + 1, j].Invalidate();
                            }
                            else if (flagDown)
                            {
                                if (ArrayStruct[i, j + 1].contents == Apple)
                                {
                                    ReplaceApple(i, j + 1);
                                }
                                ArrayStruct[i, j + 1].contents = 1;
                                PictureArray[i, j + 1].Paint -= new PaintEventHandler(PictureArray_Paint);
                                PictureArray[i, j + 1].Paint += new PaintEventHandler(PictureArray_PaintHead);
                                PictureArray[i, j + 1].Visible = true;
                                PictureArray[i, j + 1].Invalidate();
                            }
                            else if (flagUp)
                            {
                                if (ArrayStruct[i, j - 1].contents == Apple)
                                {
                                    ReplaceApple(i, j - 1);
                                }
                                ArrayStruct[i, j - 1].contents = 1;
                                PictureArray[i, j - 1].Paint -= new PaintEventHandler(PictureArray_Paint);
                                PictureArray[i, j - 1].Paint += new PaintEventHandler(PictureArray_PaintHead);
                                PictureArray[i, j - 1].Visible = true;
                                PictureArray[i, j - 1].Invalidate();
                            }
                            // The old head goes back to the body painter, and the new head shows
                            // the head painter.
                            PictureArray[i, j].Paint -= new PaintEventHandler(PictureArray_PaintHead);
                            PictureArray[i, j].Paint += new PaintEventHandler(PictureArray_Paint);
                            PictureArray[i, j].Invalidate();
                        }
                        // Очистка хвоста питона.
                        else if (ArrayStruct[i, j].contents == CountPartPython)
                        {
                            // The cell whose code equals the length is the tail and is cleared.
                            // Once ReplaceApple has raised the length, the old tail no longer
                            // matches and is kept for a tick, and that lengthens the snake by one
                            // cell. Example: codes 3,2,1 at columns 11 to 13 moving right become
                            // 3,2,1 at columns 12 to 14.
                            ArrayStruct[i, j].contents = Empty;
                            PictureArray[i, j].Visible = false;
                            // The body painter stays attached to the hidden box, so the cell is
                            // ready for later reuse.
                            PictureArray[i, j].Paint -= new PaintEventHandler(PictureArray_PaintHead);
                            PictureArray[i, j].Invalidate();
                        }
                        else if (ArrayStruct[i, j].contents > 1)
                        {
                            // Every other segment moves one step further from the head, which
                            // keeps codes 1 to CountPartPython in order along the body.
                            ArrayStruct[i, j].contents++;
                            PictureArray[i, j].Paint -= new PaintEventHandler(PictureArray_PaintHead);
                            PictureArray[i, j].Paint -= new PaintEventHandler(PictureArray_Paint);
                            PictureArray[i, j].Paint += new PaintEventHandler(PictureArray_Paint);
                            PictureArray[i, j].Invalidate();
                        }
                    }
                }
            }
            else
            {
                // Конец игры. где го­лова питона ударится о стенку или
                // где хвост питона доберется до любой стенки.
                GameOver(false);
                return;
            }
            // This runs only when the move went ahead; a loss returns above before it.
            ApplesEat.Text = Convert.ToString(Points / 2);
        }
        //Отображение отсчета времени.
        private void TimeTimer_Tick(Object obj, EventArgs ea)
        {
            // At one tick per second the clock reaches MaxSeconds after 180 ticks; for example, 20
            // points by then is 10 apples, which meets MaxPartakeApples and wins.
            Seconds++;
            Time.Text = Convert.ToString(TimeSpan.FromSeconds(Seconds));
            // Максимальное время игры
            if (Seconds == MaxSeconds && Points / 2 >= MaxPartakeApples)
                GameOver(true);
            else if(Seconds == MaxSeconds && Points / 2 < MaxPartakeApples)
                GameOver(false);
        }
        //Перестановка яблока
        private void ReplaceApple(int x, int y)
        {
            // Two points per apple, so Points / 2 stays the number of apples eaten.
            Points += 2;
            CountPartPython++;
            // The eaten cell goes back to the body painter, and the caller then swaps it for the
            // head painter.
            PictureArray[x, y].Paint += new PaintEventHandler(PictureArray_Paint);
            PictureArray[x, y].Paint -= new PaintEventHandler(PictureArray_PaintApples);

            Random Random = new Random();
            int i;
            int j;
            bool flagRandom = false;
            do
            {
                // The new apple is placed the same way as InitializeAppels places apples: random
                // interior cells are drawn until an empty one is found, and it can't land on the
                // snake, a barrier or the apple just eaten, whose cell is still coded Apple.
                i = Random.Next(Line - 2) + 1;
                j = Random.Next(Column - 2) + 1;
                if (ArrayStruct[j, i].contents == Empty)
                {
                    ArrayStruct[j, i].contents = Apple;
                    PictureArray[j, i].Paint -= new PaintEventHandler(PictureArray_Paint);
                    PictureArray[j, i].Paint += new PaintEventHandler(PictureArray_PaintApples);
                    PictureArray[j, i].Visible = true;
                    flagRandom = true;
                }

            } while (!flagRandom);
        }
        // Метод проверяет ударится ли голова питона о стену или хвост питона доберется до любой стенки.
        private bool Checkup()
        {
            // Stays false unless a head is found and the cell ahead passes every test, so a grid
            // with no head also ends the game.
            bool flag = false;
            int HeadY = 0;
            int HeadX = 0;

            for (int j = 0; j < Line; j++)
            {
                for (int i = 0; i < Column; i++)
                // Выявление головы питона.
                {
                    // The next head position comes from the current direction flag, and the ahead
                    // cell is then tested against the wall ring first, then its code.
                    if (ArrayStruct[i, j].contents == 1)
                    {
                        if (flagLeft) // Если головля питона смотрит влево.
                        {
                            // HeadX and HeadY here are the next head position, not where the head
                            // is now.
                            HeadX = i - 1; 
                            HeadY = j;
                        }
                        else if (flagRight) // Если головля питона смотрит вправо.
                        {
                            HeadX = i + 1; 
                            HeadY = j;
                        }
                        else if (flagDown) // Если головля питона смотрит вниз.
                        {
                            HeadX = i; 
                            HeadY = j + 1;
                        }
                        else if (flagUp) // Если головля питона смотрит вверх.
                        {
                            HeadX = i; 
                            HeadY = j - 1;
                        }
                        // Условия при которых питон продолжает существовать.
                        if (HeadY >= Line - 1)
                            flag = false;
                        else if (HeadY < 1)
                            flag = false;
                        else if (HeadX >= Column - 1)
                            flag = false;
                        else if (HeadX < 1)
                            flag = false;
                        else if (ArrayStruct[HeadX, HeadY].contents == Empty | ArrayStruct[HeadX, HeadY].contents == Apple)
                            flag = true;
                        // Only empty and apple cells let the snake continue; a barrier or any
                        // segment, the tail included, leaves flag false. This break leaves only
                        // the inner loop, and the outer loop finds no second head.
                        break;
                    }
                }
            }
            // True means MoveTimer_Tick may move the snake; false makes it call GameOver.
            return flag;
        }
        // Метод заканчивает игру.
        private void GameOver(bool flag)
        {
            // Both timers stop before the modal message, so no tick can fire while it is open; the
            // grid keeps its last state until the next New Game.
            MoveTimer.Stop();
            TimeTimer.Stop();
            // false means a loss (a collision, or too few apples at the time limit); true means a
            // win from TimeTimer_Tick.
            if (!flag)
            {
                MessageBox.Show("Вы проиграли! За игру вы набрали " + Convert.ToString(Points) + 
                    " очков, съели яблок: " + Convert.ToString(Points / 2) + " за время: " + (Convert.ToString(TimeSpan.FromSeconds(Seconds))) +"!", 
                    "Игра окончена!", MessageBoxButtons.OK, MessageBoxIcon.Information);                
            }
            else
            {
                MessageBox.Show("Вы выиграли! За игру вы набрали " + Convert.ToString(Points) +
                    " очков, съели яблок: " + Convert.ToString(Points / 2) + " за время:" + (Convert.ToString(TimeSpan.FromSeconds(Seconds))) + "!",
                    "Игра окончена!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        // Метод обрабатывает нажатие клавиш клавиатуры.
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The direction changes only when a head cell exists, so arrow keys do nothing before
            // the first New Game places the snake.
            for (int j = 0; j < Line; j++)
            {
                for (int i = 0; i < Column; i++)
                {
                    // Поиск головы питона.
                    if (ArrayStruct[i, j].contents == 1)
                    {
                        // Any arrow is accepted, including the one opposite to the current move;
                        // the next Checkup then finds segment 2 ahead of the head and the game
                        // ends.
                        if (e.KeyCode == Keys.Down)
                        {
                            if (!flagDown)
                            {
                                flagDown = true;
                                flagUp = flagRight = flagLeft = false;
                            }
                        }
                        else if (e.KeyCode == Keys.Up)
                        {
                            if (!flagUp)
                            {
                                flagUp = true;
                                flagDown = flagRight = flagLeft = false;
                            }
                        }
                        else if (e.KeyCode == Keys.Left)
                        {
                            if (!flagLeft)
                            {
                                flagLeft = true;
                                flagUp = flagRight = flagDown = false;
                            }
                        }
                        else if (e.KeyCode == Keys.Right)
                        {
                            if (!flagRight)
                            {
                                flagRight = true;
                                flagUp = flagDown = flagLeft = false;
                            }
                        }                        
                        // Stops the inner scan after the head; the key has already been handled at
                        // this point.
                        break;
                    }
                }
            }
            // The base call still raises the form's KeyDown event after the flags are set.
            base.OnKeyDown(e);
        }

        /// <summary>
        /// One grid cell: where its PictureBox sits on the form and what it holds.
        /// </summary>
        public struct MyStruct
        {
            /// <summary>
            /// Pixel location of the cell's PictureBox, set once in InitializeArray.
            /// </summary>
            public Point point;
            /// <summary>
            /// Cell code: 0 empty, Apple (-1), Barrier (-2), or a snake segment numbered from 1 at
            /// the head.
            /// </summary>
            public int contents;
        }
    }
}
