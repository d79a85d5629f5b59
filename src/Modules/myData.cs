/*
 * Marked Serializable so DataToFile can store it; the FileToData binder accepts it because it
 * lives in this assembly and holds only List<int>, List<string> and int.
 */
using System;
using System.Collections.Generic;

namespace 天梯图软件.Modules
{
    [Serializable]
    public class myData
    {
        public List<int> cpuSelect { get; set; }
        public int cpuRef { get; set; }
        public List<string> cpuShow { get; set; }
        public List<int> cpuEyes { get; set; }


        public List<int> gpuSelect { get; set; }
        public int gpuRef { get; set; }
        public List<int> gpuEyes { get; set; }
    }
}
