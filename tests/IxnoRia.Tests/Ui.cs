using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;

namespace IxnoRia.Tests
{
    /// <summary>
    /// A WinForms message loop on its own thread (under Xvfb), so a test can open the program's forms, act on
    /// them and answer their RadMessageBox dialogs. Work is handed to that thread through a timer, which also
    /// ticks inside modal loops (ShowDialog, RadMessageBox). One loop serves the whole run (tests run one at a
    /// time): under Mono a loop started on a second thread gets no timer ticks.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static Thread thread;

        public Ui()
        {
            TestEnv.Load();
            if (thread != null) return;
            thread = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 };
                timer.Tick += (s, e) => { while (work.TryTake(out Action action)) action(); };
                timer.Start();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public T Run<T>(Func<T> func)
        {
            T result = default(T);
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { result = func(); } catch (Exception ex) { error = ex; }
                    done.Set();
                });
                if (!done.Wait(60000)) throw new TimeoutException("UI thread busy");
            }
            if (error != null) throw new Exception("on the UI thread: " + error.Message, error);
            return result;
        }

        public void Run(Action action) => Run(() => { action(); return true; });

        /// <summary>Waits until the condition (checked on the UI thread) holds.</summary>
        public void WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Run(condition))
            {
                if (DateTime.Now > end) throw new TimeoutException("UI condition not met");
                Thread.Sleep(100);
            }
        }

        /// <summary>Waits for a RadMessageBox, answers it and returns its text.</summary>
        public string Answer(DialogResult result = DialogResult.OK, int seconds = 30)
        {
            RadMessageBoxForm box = null;
            WaitFor(() => (box = Application.OpenForms.OfType<RadMessageBoxForm>().FirstOrDefault(f => f.Visible)) != null, seconds);
            // the box may belong to a worker thread's loop: answer it on its own thread
            return (string)box.Invoke(new Func<string>(() =>
            {
                box.DialogResult = result;
                return box.MessageText;
            }));
        }

        public void Dispose()
        {
            Run(() =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            });
        }
    }
}
