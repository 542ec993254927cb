/*
 * Constructs a GameField before the form, then runs GameFieldForm's message loop on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace RE_RE
{
    static class Program
    {
        [STAThread]
         static void Main()
        {
            GameField field = new GameField();

            GameFieldForm gameFieldForm = new GameFieldForm();
            Application.Run(gameFieldForm);
        }
    }
}
