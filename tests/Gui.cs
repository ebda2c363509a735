using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Xunit;

// The Windows Forms tests share one display and the programs' own working folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Helpers for driving the programs as a user does, in this process (run with MONO_IOMAP=all, as
    // the README says): console programs with lines typed at their Main, forms with their dialogs
    // answered from a timer on the UI thread.
    static class Gui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        // Runs a console program's Main in this process; each line it reads is answer's reply to
        // what it has printed so far, and a null reply ends the input. Returns all it printed.
        public static string Run(string exe, Func<string, string> answer, string folder = null)
        {
            var output = new StringWriter();
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe)).EntryPoint.Invoke(null, null); }
                catch (TargetInvocationException e) { error = e.InnerException; }
            }) { IsBackground = true };
            TextReader oldIn = System.Console.In;
            TextWriter oldOut = System.Console.Out;
            string oldFolder = Environment.CurrentDirectory;
            System.Console.SetIn(new Typist(() => answer(output.ToString())));
            System.Console.SetOut(output);
            Environment.CurrentDirectory = folder ?? oldFolder;
            thread.Start();
            try { Assert.True(thread.Join(20000), "still running:\n" + output); }
            finally
            {
                System.Console.SetIn(oldIn);
                System.Console.SetOut(oldOut);
                Environment.CurrentDirectory = oldFolder;
            }
            if (error != null) throw new Exception(output.ToString(), error);
            return output.ToString();
        }

        // Runs a console program with the given lines typed at it.
        public static string Run(string exe, params string[] lines)
        {
            return Run(exe, Typed(lines));
        }

        // Replies with the given lines, one a read, whatever was printed.
        public static Func<string, string> Typed(params string[] lines)
        {
            var typed = new Queue<string>(lines);
            return shown => typed.Count > 0 ? typed.Dequeue() : null;
        }

        // Runs action; each modal form it opens is handed, in turn, to the next answer, which
        // closes it. Message boxes are answered with Answer. A dialog that no answer expects, or an
        // answer that fails, is closed and fails the test rather than leaving it waiting.
        public static void Modal(Action action, params Action<Form>[] answers)
        {
            var handled = new HashSet<Form>();
            int next = 0;
            Exception failure = null;
            var timer = new Timer { Interval = 30 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                    if (form.Modal && form.Visible && handled.Add(form))
                    {
                        Action<Form> answer = next < answers.Length ? answers[next++]
                            : dialog => throw new Exception("unexpected dialog " + dialog.Text + ": " + Text(dialog));
                        // Answered from the message loop, not inside the tick: a dialog that the
                        // answer opens in turn is then seen by this timer too.
                        form.BeginInvoke((Action)(() =>
                        {
                            try { answer(form); }
                            catch (Exception error) { failure = failure ?? error; form.Close(); }
                        }));
                        break;
                    }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            if (failure != null) throw new Exception("a dialog's answer failed", failure);
            Assert.Equal(answers.Length, next);
        }

        // An answer that records a message box's text and closes it with the given button.
        public static Action<Form> Answer(DialogResult result, List<string> shown)
        {
            return box => { shown.Add(Text(box)); box.DialogResult = result; };
        }

        static string Text(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", Any);
            return text == null ? form.Text : (string)text.GetValue(form);
        }

        // Processes the window messages waiting, until done says the work is over.
        public static void Pump(Func<bool> done = null)
        {
            do Application.DoEvents(); while (done != null && !done());
            Application.DoEvents();
        }

        // A field of the object's class or of a class it derives from.
        static FieldInfo Field(object target, string name)
        {
            for (Type type = target.GetType(); ; type = type.BaseType)
                if (type.GetField(name, Any) != null) return type.GetField(name, Any);
        }

        public static T Get<T>(object target, string name)
        {
            return (T)Field(target, name).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            Field(target, name).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Any).Invoke(target, args);
        }

        // A new empty folder under the system's temporary folder.
        public static string Folder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }
    }

    // Standard input of a console program: hands out the lines of a reply function, one at a
    // time; a program that reads past the last one gets an exception, not an endless empty line.
    class Typist : TextReader
    {
        readonly Func<string> next;
        string rest = "";

        public Typist(Func<string> next) { this.next = next; }

        public override string ReadLine()
        {
            string line = rest.Length > 0 ? rest.TrimEnd('\n') : next();
            rest = "";
            return line ?? throw new InvalidOperationException("Ввод закончился.");
        }

        public override int Read()
        {
            if (rest.Length == 0) rest = (next() ?? throw new InvalidOperationException("Ввод закончился.")) + "\n";
            int c = rest[0];
            rest = rest.Substring(1);
            return c;
        }
    }
}
