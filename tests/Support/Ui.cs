using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace OBMEVAN.Tests.Support
{
    /// <summary>
    /// Drives forms as a user would: reads their private controls, and answers the modal windows
    /// (dialogs, message boxes) that an action opens.
    /// </summary>
    public static class Ui
    {
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        public static bool IsMessageBox(Form form)
        {
            return form.GetType().Name == "MessageBoxForm";
        }

        /// <summary>
        /// Runs the action; each time a new window is on top while it runs, the next step gets it.
        /// Every step must have run by the end.
        /// </summary>
        public static void Answer(Action action, params Action<Form>[] steps)
        {
            int next = 0;
            Form handled = null;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (next < steps.Length && top != null && top != handled && top.Modal)
                    {
                        handled = top;
                        // Posted, so a step that opens another modal window runs outside this tick.
                        top.BeginInvoke(steps[next++], top);
                    }
                };
                timer.Start();
                action();
            }
            Assert.Equal(steps.Length, next);
        }
    }
}
