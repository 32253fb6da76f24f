using System;
using System.Windows.Forms;

namespace Almero.Quick
{
    /// <summary>
    /// The window that hosts the screens opened by a <see cref="Navigator"/>.
    /// </summary>
    public interface IRoot
    {
        void ResumeLayout();

        void SuspendLayout();

        object Invoke(Delegate method);

        Control.ControlCollection Controls { get; }
    }
}
