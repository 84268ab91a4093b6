/*
 * Starts the Visual Basic application model, which shows frmMain until it closes.
 */
using System;

namespace IWOWUtilities
{
    internal static class Program
    {
        [STAThread]
        internal static void Main(string[] args)
        {
            My.MyProject.Application.Run(args);
        }
    }
}
