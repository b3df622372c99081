/*
 * Runs the add-in through the host's Main on sets of lines, then compares the number of dismissed
 * message boxes and the model's final lines with an expected string, printing each mismatch and
 * returning the failure count.
 */
using System;
using System.Windows.Forms;
using Bentley.MicroStation.InteropServices;

internal static class Tests
{
    private static int passed, failed;

    // Expects the boxes dismissed, then the model's lines.
    private static void Check(string expected, params string[] lines)
    {
        int boxes = 0;
        // A Windows Forms timer ticks only while a message loop runs, here the loop of the modal
        // box, so each tick counts and closes one open box.
        Timer timer = new Timer { Enabled = true };
        timer.Tick += (sender, e) => { boxes++; Application.OpenForms[0].Close(); };
        Host.Main(lines);
        timer.Stop();
        string actual = boxes + ": " + string.Join(" ", Utilities.ComApp.ActiveModelReference.Elements);
        if (actual == expected)
            passed++;
        else
            Console.WriteLine("FAIL {0}: got '{1}'", ++failed, actual);
    }

    private static int Main()
    {
        // Two selected lines end with a third line appended, parallel to the first at y 20.
        Check("1: 0,0,0,100,0,0 5,5,0,5,50,0 0,20,0,100,20,0", "0,0,0,100,0,0", "5,5,0,5,50,0");
        Check("1: ");
        // A line whose two ends are the same point.
        Check("1: 1,1,0,1,1,0", "1,1,0,1,1,0");
        Console.WriteLine("{0} passed, {1} failed", passed, failed);
        return failed;
    }
}
