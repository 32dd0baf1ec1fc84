// Drives the add-in as the stand-in ArcMap does: a running application with a focus map built in code,
// buttons clicked, each dialog answered by the test, message boxes closed with their text kept.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GalvaLin.Tests
{
    static class Host
    {
        /// <summary>
        /// Starts a new running application and returns its empty focus map; the add-in is loaded afresh,
        /// so its shared symbol-name rules start empty.
        /// </summary>
        public static IMap NewMap()
        {
            StandInHost.Start();
            pubMap.dicMarkSymbol.Clear();
            pubMap.dicLineSymbol.Clear();
            pubMap.dicFillSymbol.Clear();
            return ArcMap.Document.FocusMap;
        }

        /// <summary>
        /// A feature layer named name; fieldNames is comma-separated, each field typed after the first
        /// non-null value of its column in rows (string, int or double).
        /// </summary>
        public static FeatureLayerClass Layer(string name, esriGeometryType shape, string fieldNames, params object[][] rows)
        {
            InMemoryFeatureClass fc = new InMemoryFeatureClass(name, shape);
            string[] names = fieldNames.Length > 0 ? fieldNames.Split(',') : new string[0];
            for (int i = 0; i < names.Length; i++)
            {
                object sample = rows.Select(r => r[i]).FirstOrDefault(v => v != null);
                fc.AddField(names[i], sample is int ? esriFieldType.esriFieldTypeInteger
                    : sample is double ? esriFieldType.esriFieldTypeDouble : esriFieldType.esriFieldTypeString);
            }
            foreach (object[] row in rows)
            {
                fc.AddFeature(row);
            }
            return new FeatureLayerClass() { Name = name, FeatureClass = fc };
        }

        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>Presses the dialog's button held in the named field, as a user's click would.</summary>
        public static void Press(Form form, string buttonField)
        {
            Field<System.Windows.Forms.Button>(form, buttonField).PerformClick();
        }
    }

    /// <summary>
    /// Answers the forms that open while an action runs: each answer in turn gets the topmost dialog
    /// (again after a message box that the dialog raised); message boxes are closed and their text kept.
    /// </summary>
    class Ui
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<Form> Dialogs = new List<Form>();

        public static Ui Run(Action action, params Action<Form>[] answers)
        {
            Ui ui = new Ui();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            Form lastTarget = null;
            bool boxSinceLast = false;
            // Mono drops an exception out of a posted answer and leaves its dialog open: it is kept here,
            // every open form is closed, and the test fails with it; so does a dialog left open by its answer.
            Exception failure = null;
            DateTime answeredAt = DateTime.MaxValue;
            Timer timer = new Timer() { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (top == null)
                {
                    return;
                }
                FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (failure == null && top == lastTarget && !boxSinceLast && DateTime.Now - answeredAt > TimeSpan.FromSeconds(30))
                {
                    failure = new TimeoutException(top.GetType().Name + " \"" + top.Text + "\" is still open after its answer");
                }
                if (failure != null)
                {
                    top.Close();
                }
                else if (text != null)
                {
                    ui.Messages.Add((string)text.GetValue(top));
                    boxSinceLast = true;
                    top.Close();
                }
                else if (top != lastTarget || boxSinceLast)
                {
                    lastTarget = top;
                    boxSinceLast = false;
                    ui.Dialogs.Add(top);
                    answeredAt = DateTime.Now;
                    if (queue.Count > 0)
                    {
                        // Posted, not called: Mono's timer does not tick again until this tick returns,
                        // and a message box that the answer raises must still be closed.
                        Action<Form> answer = queue.Dequeue();
                        top.BeginInvoke((Action)(() =>
                        {
                            try
                            {
                                answer(top);
                            }
                            catch (Exception ex)
                            {
                                failure = ex;
                            }
                        }));
                    }
                    else
                    {
                        top.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            if (failure != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
            }
            return ui;
        }

        public static Ui Click(ESRI.ArcGIS.Desktop.AddIns.Button button, params Action<Form>[] answers)
        {
            return Run(button.Click, answers);
        }
    }
}
