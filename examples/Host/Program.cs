/*
 * Plays the CAD host's part and no more: creates ZALBEZO.Interface and calls its CE_ members by
 * name, in order, from a script file, one call a line:
 *     CE_Name arg1 arg2 ...      ; a comment
 * An argument is a number, a word or a "quoted text"; a parenthesised list such as (0 0 0 1 32630)
 * goes to an object parameter as double[] when all its items are numbers, else as string[], as
 * the host passes its lists. A write-only property such as CE_ShowEvalForm takes one argument.
 * Each call and what it returned are printed, arrays element by element. It also plays the globe
 * page, which the browser of this machine cannot run: while CE_InitGE waits, it hands the
 * GEPlugin stand-in to the form's success callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ZALBEZO;

namespace Host
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 1 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: Host.exe SCRIPT");
                return 2;
            }

            Interface iface = new Interface();
            PlayGlobePage(iface);

            foreach (string rawLine in File.ReadAllLines(args[0]))
            {
                List<object> tokens = Tokenize(rawLine);
                if (tokens.Count == 0)
                {
                    continue;
                }

                string name = (string)tokens[0];
                object[] callArgs = tokens.Skip(1).ToArray();
                Console.WriteLine("> " + rawLine.Trim());
                try
                {
                    Console.WriteLine(Show(Call(iface, name, callArgs)));
                }
                catch (Exception err)
                {
                    Exception inner = err is TargetInvocationException ? err.InnerException : err;
                    Console.WriteLine("error: " + inner.Message);
                }
            }
            return 0;
        }

        /// <summary>
        /// While CE_InitGE pumps messages, hands the plugin stand-in, told the view size, to the
        /// page's success callback, as ge.html does in a browser that runs it.
        /// </summary>
        private static void PlayGlobePage(Interface iface)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                frmGE form = iface._fGE;
                if (form != null && !form.IsDisposed && !form.Initialized && !form.PlugInError)
                {
                    GEPlugin.GEPluginCoClass ge = new GEPlugin.GEPluginCoClass();
                    ge.SetViewSize(form.ViewWidth, form.ViewHeight);
                    form.JSInitSuccessCallback_(ge);
                }
            };
            timer.Start();
        }

        private static object Call(Interface iface, string name, object[] args)
        {
            PropertyInfo property = typeof(Interface).GetProperty(name);
            if (property != null)
            {
                if (args.Length == 0)
                {
                    return property.GetValue(iface, null);
                }
                property.SetValue(iface, Convert(args[0], property.PropertyType), null);
                return null;
            }

            MethodInfo method = typeof(Interface).GetMethods()
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new MissingMethodException("no member " + name + " taking " + args.Length + " arguments");
            }

            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                values[i] = Convert(args[i], parameters[i].ParameterType);
            }
            object result = method.Invoke(iface, values);
            return method.ReturnType == typeof(void) ? null : result ?? "null";
        }

        private static object Convert(object arg, Type type)
        {
            if (arg is List<string> list)
            {
                double d;
                if (list.All(item => double.TryParse(item, NumberStyles.Float, CultureInfo.InvariantCulture, out d)))
                {
                    return list.Select(item => double.Parse(item, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
                }
                return list.ToArray();
            }
            if (type == typeof(object))
            {
                return arg;
            }
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Words, "quoted texts" and (lists); a ; starts a comment.
        /// </summary>
        private static List<object> Tokenize(string line)
        {
            List<object> tokens = new List<object>();
            List<string> list = null;
            int i = 0;
            while (i < line.Length && line[i] != ';')
            {
                char c = line[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                if (c == '(' || c == ')')
                {
                    if (c == '(')
                    {
                        list = new List<string>();
                    }
                    else
                    {
                        tokens.Add(list);
                        list = null;
                    }
                    i++;
                    continue;
                }

                string token;
                if (c == '"')
                {
                    int end = line.IndexOf('"', i + 1);
                    token = line.Substring(i + 1, end - i - 1);
                    i = end + 1;
                }
                else
                {
                    int start = i;
                    while (i < line.Length && !char.IsWhiteSpace(line[i]) && "();".IndexOf(line[i]) < 0)
                    {
                        i++;
                    }
                    token = line.Substring(start, i - start);
                }

                if (list != null)
                {
                    list.Add(token);
                }
                else
                {
                    tokens.Add(token);
                }
            }
            return tokens;
        }

        private static string Show(object result)
        {
            if (result == null)
            {
                return "(no value)";
            }
            if (result is Array array)
            {
                StringBuilder sb = new StringBuilder();
                int i = 0;
                foreach (object item in array)
                {
                    sb.AppendLine("  [" + i++ + "] " + System.Convert.ToString(item, CultureInfo.InvariantCulture));
                }
                return sb.ToString().TrimEnd();
            }
            return "= " + System.Convert.ToString(result, CultureInfo.InvariantCulture);
        }
    }
}
