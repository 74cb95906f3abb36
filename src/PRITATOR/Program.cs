/*
 * Entry point: runs FormMain on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace PRITATOR
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FormMain());
        }
    }
}
