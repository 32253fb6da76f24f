using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace Almero.Quick
{
    /// <summary>
    /// Shows one registered screen (route) at a time in the root window.
    /// </summary>
    public class Navigator
    {
        private readonly IRoot root;
        private readonly int ownerThreadId;
        private readonly Dictionary<string, Control> routes = new Dictionary<string, Control>();

        public Navigator(IRoot root)
        {
            this.root = root;
            ownerThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        public void RegisterRoute(string name, Control view)
        {
            routes[name] = view;
        }

        public void OpenRoute(string name, params object[] args)
        {
            Control view = routes[name];
            if (Thread.CurrentThread.ManagedThreadId != ownerThreadId)
            {
                root.Invoke(new Action(() => Show(view)));
                return;
            }
            Show(view);
        }

        private void Show(Control view)
        {
            root.SuspendLayout();
            root.Controls.Clear();
            root.Controls.Add(view);
            root.ResumeLayout();
        }
    }
}
