// Stand-in for the CAD host: the managed API that src/MyAddin.cs calls, and the start.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Bentley.Interop.MicroStationDGN;

namespace Bentley.Interop.MicroStationDGN
{
    public struct Point3d { public double X, Y, Z; }

    public class Element
    {
        public int DescrP;
        /// <summary>
        /// The copy flag is ignored and the stored value is always returned; in MicroStation,
        /// passing true yields a new copy of the descriptor that the caller then owns.
        /// </summary>
        public int MdlElementDescrP(bool copy) => DescrP;

        [DllImport("libstdmdlbltin.so")]
        private static extern void getLine(int descrP, double[] line);

        public override string ToString()
        {
            double[] line = new double[6];
            getLine(DescrP, line);
            return string.Join(",", line);
        }
    }

    public class ElementEnumerator
    {
        public IEnumerator<Element> Elements;
        public bool MoveNext() => Elements.MoveNext();
        public Element Current => Elements.Current;
    }

    public class ModelReference
    {
        public readonly List<Element> Elements = new List<Element>(), Selected = new List<Element>();
        public ElementEnumerator GetSelectedElements() => new ElementEnumerator { Elements = Selected.GetEnumerator() };
        public void AddElement(Element element) => Elements.Add(element);
    }

    public class Application
    {
        public ModelReference ActiveModelReference;
        public Point3d Point3dZero() => new Point3d();
        public Element MdlCreateElementFromElementDescrP(int descrP) => new Element { DescrP = descrP };
    }
}

namespace Bentley.MicroStation
{
    public abstract class AddIn
    {
        protected AddIn(IntPtr mdlDesc) { }
        protected internal abstract int Run(string[] commandLine);
    }
}

namespace Bentley.MicroStation.InteropServices
{
    public static class Utilities { public static readonly Application ComApp = new Application(); }

    public static class Host
    {
        [DllImport("libstdmdlbltin.so")]
        private static extern int addLine(double[] line);

        // Each argument x1,y1,z1,x2,y2,z2 is a selected line of a new model.
        public static int Main(string[] args)
        {
            ModelReference model = Utilities.ComApp.ActiveModelReference = new ModelReference();
            foreach (string arg in args)
                model.AddElement(new Element { DescrP = addLine(Array.ConvertAll(arg.Split(','), double.Parse)) });
            model.Selected.AddRange(model.Elements);
            Type type = Array.Find(Assembly.Load("CopyParallel").GetTypes(), t => t.IsSubclassOf(typeof(AddIn)));
            int result = ((AddIn)type.GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)[0].Invoke(new object[] { IntPtr.Zero })).Run(new string[0]);
            foreach (Element element in model.Elements)
                Console.WriteLine(element);
            return result;
        }
    }
}
