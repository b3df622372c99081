using System;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MSV8iAddinCopyParallel
{
    /// <summary>
    /// Add-in that copies the first selected element parallel a certain distance.
    /// </summary>
    internal sealed class MyAddin : AddIn
    {
        private void CopyParallel()
        {
            int newElementDescrP = 0;

            // Assume the first selected element is the one you want to copy
            ElementEnumerator selectedElements = Utilities.ComApp.ActiveModelReference.GetSelectedElements();
            // An empty selection set leaves the method without changes and without any message
            // beyond the one shown in Run.
            if (!selectedElements.MoveNext())
                return;
            // Only the first element the enumerator yields is copied; any other selected elements
            // are ignored.
            int sourceElementDescrP = selectedElements.Current.MdlElementDescrP(false);

            // Set up the parameters for the mdlElmdscr_copyParallel function
            Point3d snapPoint = Utilities.ComApp.Point3dZero();
            // Offset distance in the model's working units.
            double distance = 20.0;
            // The unit Z vector makes the offset happen in the XY plane.
            Point3d plane = new Point3d { X = 0, Y = 0, Z = 1 };

            // Call the native MicroStation API function
            int status = ElementCopyNative.mdlElmdscr_copyParallel(ref newElementDescrP, sourceElementDescrP, ref snapPoint, distance, ref plane);
            // A nonzero status or a null descriptor means no copy was produced, so nothing is
            // added to the model.
            if (status != 0 || newElementDescrP == 0)
                return;

            // Create and add the new element to the model
            Element newElement = Utilities.ComApp.MdlCreateElementFromElementDescrP(newElementDescrP);
            Utilities.ComApp.ActiveModelReference.AddElement(newElement);
        }

        private MyAddin(IntPtr mdlDesc)
            : base(mdlDesc)
        { }

        /// <summary>
        /// Run the add-in
        /// </summary>
        /// <param name="commandLine">Any command line arguments</param>
        /// <returns>0 if successful</returns>
        protected override int Run(string[] commandLine)
        {
            // The box is modal, so the copy starts only after the user dismisses it.
            MessageBox.Show("Processing selected elements...");
            CopyParallel();
            return 0;
        }
    }

    internal class ElementCopyNative
    {
        /// <summary>
        /// The library is loaded from this absolute path.
        /// </summary>
        [DllImport(@"D:\Data\installs\ms081109752e\MicroStation\stdmdlbltin.dll", EntryPoint = "mdlElmdscr_copyParallel", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlElmdscr_copyParallel(ref int outElement, int inElement, ref Point3d p, double distance, ref Point3d plane);
    }
}
