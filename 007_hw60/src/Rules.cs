/*
 * A fixed dialog shows the game rules as static text; its Ok button is also the accept button, so
 * Enter closes the window as well.
 */
using System;
using System.Windows.Forms;

namespace hw_60
{
    // Окно с правилами игры "Питон".
    public class Rules : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_ok;

        private System.ComponentModel.IContainer components = null;

        public Rules()
        {
            InitializeComponent();
            button_ok.Click += new EventHandler(OnOk);
        }

        //закрывает окно правил
        void OnOk(object obj, EventArgs ea)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(336, 175);
            this.label1.TabIndex = 0;
            this.label1.Text = "Игра → Новая игра начинает игру, Игра → Остановить игру ее останавливает: продолжить ее нельзя, можно начать новую.\n" +
                "Питоном управляют клавиши со стрелками.\n" +
                "Каждое съеденное яблоко дает 2 очка и удлиняет питона.\n" +
                "Игра заканчивается проигрышем, если питон ударится о стенку, о препятствие или о себя.\n" +
                "Игра длится 180 секунд: съели 10 яблок и больше - победа, меньше - проигрыш.\n" +
                "Количество яблок и препятствий задается в меню Настройки.";
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(263, 191);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(85, 22);
            this.button_ok.TabIndex = 1;
            this.button_ok.Text = "Ok";
            this.button_ok.UseVisualStyleBackColor = true;
            // 
            // Rules
            // 
            this.AcceptButton = this.button_ok;
            this.ClientSize = new System.Drawing.Size(360, 223);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Rules";
            this.Text = "Правила";
            this.ResumeLayout(false);
        }
    }
}
