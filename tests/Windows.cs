using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RennoNo.Tests
{
    /// <summary>
    /// Acts on the windows that open while a test runs, as a user at the screen would.
    /// </summary>
    internal static class Windows
    {
        /// <summary>
        /// Runs action; each window that opens meanwhile is handed in turn to the next of answers,
        /// and closed when there is none left or its answer failed. Returns how many windows opened.
        /// </summary>
        internal static int Run(Action action, params Action<Form>[] answers)
        {
            List<Form> seen = new List<Form>();
            Exception failure = null;
            // A WinForms Timer ticks on the UI thread, and only while a message loop runs, such as
            // the one inside a modal dialog that action opens.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The list is copied with ToList, because answering can close forms while
                // OpenForms is being walked. seen keeps a window from getting a second answer.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f)).ToList())
                {
                    seen.Add(form);
                    Action<Form> answer = seen.Count <= answers.Length ? answers[seen.Count - 1] : f => f.Close();
                    // With BeginInvoke, the answer runs after Tick returns, so a dialog opened by
                    // an answer does not hold up later ticks.
                    form.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            answer(form);
                        }
                        catch (Exception exception)
                        {
                            // An exception thrown inside the message loop is kept here and
                            // rethrown once action returns, so the test fails in its own thread.
                            failure = exception;
                            form.Close();
                        }
                    }));
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing the timer stops further ticks, even when action threw.
                timer.Dispose();
            }
            if (failure != null) throw failure;
            return seen.Count;
        }
    }
}
