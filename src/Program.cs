/*
 * Console host that hands managed delegates to a native library as stdcall function pointers. It
 * first passes a callback that prints each progress value the native DoWork reports. After a key
 * press, it passes a callback that the native ProcessFile can call to have the user pick a file in
 * an open-file dialog.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public class Program
{
    #region Delegates

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void ProgressCallback(int value);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate string GetFilePathCallback(string filter);

    #endregion

    #region Class Variables

    /// <summary>
    /// Static fields keep both delegates reachable, so the garbage collector cannot reclaim them
    /// while native code may still call through their pointers.
    /// </summary>
    private static ProgressCallback _progressCallback;
    private static GetFilePathCallback _getFilePathCallback;

    #endregion

    #region External Method Declarations

    [DllImport("Engine.dll", EntryPoint = "DoWork")]
    public static extern void DoWork([MarshalAs(UnmanagedType.FunctionPtr)] ProgressCallback callbackPointer);

    [DllImport("Engine.dll", EntryPoint = "ProcessFile")]
    public static extern void ProcessFile([MarshalAs(UnmanagedType.FunctionPtr)] GetFilePathCallback callbackPointer);

    #endregion

    #region Method Definitions

    /// <summary>
    /// OpenFileDialog needs a single-threaded apartment thread.
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
        // Initialize the progress callback
        _progressCallback = (value) => { Console.WriteLine("Progress = {0}", value); };

        Console.WriteLine("Press any key to run DoWork....");
        Console.ReadKey(true);
        DoWork(_progressCallback);
        Console.WriteLine();

        Console.WriteLine("Press any key to run ProcessFile....");
        Console.ReadKey(true);

        // Initialize the file path callback
        _getFilePathCallback = filter =>
        {
            // This stays null when the dialog is cancelled, so the callback returns null.
            string result = null;

            // The filter string comes from native code; the using block disposes the dialog after
            // each call.
            using(var dlg = new OpenFileDialog {Filter = filter})
            {
                if(dlg.ShowDialog() == DialogResult.OK)
                {
                    result = dlg.FileName;
                }
            }

            return result;
        };

        ProcessFile(_getFilePathCallback);
    }

    #endregion
}
