/*
 * Starts the program by running the main administration form's message loop.
 */
using System;
using System.Windows.Forms;

namespace AdministrationTool
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new SeeTecAdministration());
        }
    }
}
