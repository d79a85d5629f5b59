/*
 * Reads the CPU list from the server given as the first argument and prints each name with its
 * mark. It then stores every CPU id in a temp file through DataFormatter and reports how many ids
 * come back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using 天梯图软件.Code;
using 天梯图软件.Modules;

namespace LadderExample
{
    /// <summary> Lists the ladder server's CPUs, then saves their ids as a selection and reads it back. </summary>
    class Program
    {
        static int Main(string[] args)
        {
            WebApiHelp.ServerUrl = args[0];
            // A second argument, if present, replaces the default request path. A non-null Item2
            // carries error text in place of a list.
            Tuple<List<cpu>, string> result = WebApiHelp.Get<List<cpu>>(args.Length > 1 ? args[1] : "api/cpu.json");
            if (result.Item2 != null)
            {
                Console.WriteLine(result.Item2);
                return 1;
            }
            foreach (cpu c in result.Item1)
            {
                Console.WriteLine(c.name + ": " + (c.mark == null ? "no mark" : c.mark.ToString()));
            }

            string file = Path.Combine(Path.GetTempPath(), "LadderExample.dat");
            DataFormatter.DataToFile(file, new myData { cpuSelect = result.Item1.ConvertAll(c => c.id) });
            Console.WriteLine("ids read back: " + DataFormatter.FileToData<myData>(file).cpuSelect.Count);
            return 0;
        }
    }
}
