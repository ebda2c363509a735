/*
 * A fixed-size dialog asks for a count from 1 to MaxCount and hands a valid value to the callback
 * passed to the constructor. The two subclasses bind that callback to one property of a Python
 * object each, and they pre-fill the box with that property's current value. Ok parses the text
 * and checks its range. Only a valid number reaches the callback and closes the form; any other
 * text brings up an error box and selects the text for retyping. Cancel, or Escape through
 * CancelButton, closes the dialog without calling the callback, and Enter presses Ok through
 * AcceptButton.
 */
using System;
using System.Windows.Forms;

namespace hw_60
{
    // Диалоговое окно ввода количества предметов (яблок или препятствий) на игровом поле.
    // Значение вступает в силу при следующей новой игре.
    public class CountOnField : Form
    {
        // Не меньше одного: циклы расстановки в Python выполняются хотя бы раз; не больше
        // MaxCount, чтобы на поле всегда оставались свободные клетки.
        public const int MaxCount = 20;
        /// <summary>
        /// Called only from OnOk, and only with a value already checked to lie in 1..MaxCount.
        /// </summary>
        private Action<int> SetCount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_count;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cancel;

        private System.ComponentModel.IContainer components = null;

        public CountOnField(string caption, int count, Action<int> setCount)
        {
            InitializeComponent();
            Text = caption;
            label1.Text = caption + " (от 1 до " + MaxCount + "):";
            textBox_count.Text = Convert.ToString(count);
            SetCount = setCount;
            button_ok.Click += new EventHandler(OnOk);
            button_cancel.Click += new EventHandler(OnCancel);
        }

        void OnOk(object obj, EventArgs ea)
        {
            int count;
            // TryParse rejects empty text, non-numeric text and numbers beyond the int range, so
            // "", "abc", "0" and "21" all take the error branch.
            if (int.TryParse(textBox_count.Text, out count) && count >= 1 && count <= MaxCount)
            {
                SetCount(count);
                Close();
            }
            else
            {
                MessageBox.Show("Введите целое число от 1 до " + MaxCount + ".", "Ошибка", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                // Selecting the whole text and then focusing the box lets the next keystrokes
                // replace the rejected value.
                textBox_count.SelectAll();
                textBox_count.Select();
            }
        }

        //закрывает диалоговое окно
        void OnCancel(object obj, EventArgs ea)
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
            this.textBox_count = new System.Windows.Forms.TextBox();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            // 
            // textBox_count
            // 
            this.textBox_count.Location = new System.Drawing.Point(11, 28);
            this.textBox_count.Name = "textBox_count";
            this.textBox_count.Size = new System.Drawing.Size(242, 20);
            this.textBox_count.TabIndex = 1;
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(11, 61);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(85, 22);
            this.button_ok.TabIndex = 2;
            this.button_ok.Text = "Ok";
            this.button_ok.UseVisualStyleBackColor = true;
            // 
            // button_cancel
            // 
            this.button_cancel.Location = new System.Drawing.Point(168, 61);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(85, 22);
            this.button_cancel.TabIndex = 3;
            this.button_cancel.Text = "Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // CountOnField
            // 
            this.AcceptButton = this.button_ok;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(265, 94);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.textBox_count);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CountOnField";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    // Диалог "Количество яблок..." задает Python.CountApplesOnField.
    public class CountApples : CountOnField
    {
        public CountApples(Python python)
            : base("Количество яблок", python.CountApplesOnField, count => python.CountApplesOnField = count)
        {
        }
    }

    // Диалог "Количество препятствий..." задает Python.CountBarriersOnField.
    public class CountBarrier : CountOnField
    {
        public CountBarrier(Python python)
            : base("Количество препятствий", python.CountBarriersOnField, count => python.CountBarriersOnField = count)
        {
        }
    }
}
