using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Dalrotro.Common.Tests
{
    /// <summary>
    /// Runs test bodies on one STA thread with a WinForms message loop, as a host program does,
    /// and reaches the private parts of the control and its dialogs.
    /// </summary>
    static class Ui
    {
        static readonly SynchronizationContext Context = StartLoop();

        static SynchronizationContext StartLoop()
        {
            var ready = new TaskCompletionSource<SynchronizationContext>();
            var thread = new Thread(() =>
            {
                var context = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(context);
                ready.SetResult(context);
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return ready.Task.Result;
        }

        public static void Run(Func<Task> body)
        {
            var done = new TaskCompletionSource<bool>();
            Context.Post(async _ =>
            {
                try { await body(); done.SetResult(true); }
                catch (Exception e) { done.SetException(e); }
            }, null);
            if (!done.Task.Wait(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("The UI test did not finish.");
            done.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Runs the action on the next form of type T once it is shown, from inside its own modal
        /// loop; the form is closed if the action fails.
        /// </summary>
        public static Task OnDialog<T>(Func<T, Task> action, string title = null) where T : Form
        {
            var done = new TaskCompletionSource<bool>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += async (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (title == null || f.Text == title));
                if (form == null) return;
                timer.Dispose();
                try { await action(form); done.SetResult(true); }
                catch (Exception ex) { form.Close(); done.SetException(ex); }
            };
            timer.Start();
            return done.Task;
        }

        public static async Task Until(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                await Task.Delay(25);
            if (!condition()) throw new TimeoutException("The expected state was not reached.");
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public static void Click(object owner, string button)
        {
            Get<Button>(owner, button).PerformClick();
        }
    }
}
