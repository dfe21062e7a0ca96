/*
 * Runs FormSearch's static startup step, then the search window's message loop.
 */
using System;
using System.Windows.Forms;

namespace 上市公司公告搜索
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            FormSearch.RunStartup();
            Application.Run(new FormSearch());
        }
    }
}
