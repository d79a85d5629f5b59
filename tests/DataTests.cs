/*
 * Tests DataFormatter, WebApiHelp.CopyT, ObjectPropertyCompare and the change events of cpu and
 * gpu, all without a server. Some files are written by hand through Write, so FileToData meets
 * names or types that DataFormatter did not produce. Results are compared by their
 * JavaScriptSerializer JSON, which matches objects field by field rather than by reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.Script.Serialization;
using Xunit;
using 天梯图软件.Code;
using 天梯图软件.Modules;

namespace 天梯图软件.Tests
{
    public class DataTests
    {
        /// <summary> Writes the names a file saved under the old namespace holds. </summary>
        private class OldNamesBinder : SerializationBinder
        {
            /// <summary>
            /// Swapping the namespace text in both the assembly name and the type name makes the
            /// stream record every type as if it lived under 电脑硬件性能对比.
            /// </summary>
            public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = serializedType.Assembly.FullName.Replace("天梯图软件", "电脑硬件性能对比");
                typeName = serializedType.FullName.Replace("天梯图软件", "电脑硬件性能对比");
            }

            /// <summary>
            /// Only writing goes through this binder, so reading names back is never needed here.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                throw new NotSupportedException();
            }
        }

        private static myData Sample()
        {
            return new myData
            {
                cpuSelect = new List<int> { 3, 1 }, cpuRef = 1, cpuShow = new List<string> { "名称" }, cpuEyes = new List<int> { 1 },
                gpuSelect = new List<int> { 7 }, gpuRef = 7, gpuEyes = new List<int>(),
            };
        }

        private static void AssertSame(object expected, object actual)
        {
            Assert.Equal(new JavaScriptSerializer().Serialize(expected), new JavaScriptSerializer().Serialize(actual));
        }

        /// <summary>
        /// A null binder keeps the formatter's default type names. The caller owns the returned
        /// temp file.
        /// </summary>
        private static string Write(object data, SerializationBinder binder)
        {
            string file = Path.GetTempFileName();
            using (FileStream stream = File.Create(file))
                new BinaryFormatter { Binder = binder }.Serialize(stream, data);
            return file;
        }

        [Fact]
        public void DataToFileAndFileToDataRoundTripMyData()
        {
            string file = Path.GetTempFileName();

            // DataTests carries no [Serializable], so serializing it fails, and DataToFile reports
            // that with false rather than throwing.
            Assert.False(DataFormatter.DataToFile(file, new DataTests()));
            Assert.True(DataFormatter.DataToFile(file, Sample()));
            AssertSame(Sample(), DataFormatter.FileToData<myData>(file));
        }

        [Fact]
        public void FileToDataLoadsAFileSavedUnderTheOldNamespace()
        {
            // The stream names its types under the old namespace, so this passes only if
            // FileToData maps those names onto the current myData.
            AssertSame(Sample(), DataFormatter.FileToData<myData>(Write(Sample(), new OldNamesBinder())));
        }

        [Fact]
        public void FileToDataGivesNullForAMissingFileOrARefusedType()
        {
            Assert.Null(DataFormatter.FileToData<myData>(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat")));
            string refused = Write(new Hashtable { { 1, "a" } }, null);
            // The Hashtable file is well formed, yet FileToData gives null for it. Overwriting the
            // same path afterwards still succeeds.
            Assert.Null(DataFormatter.FileToData<Hashtable>(refused));
            Assert.True(DataFormatter.DataToFile(refused, Sample()));
        }

        [Fact]
        public void CompressStringRoundTripsAndRejectsInvalidBase64()
        {
            Assert.Equal("天梯图 CPU", DataFormatter.DecompressString(DataFormatter.CompressString("天梯图 CPU")));
            // Empty input survives the round trip. A string that is not Base64 makes
            // DecompressString throw FormatException.
            Assert.Equal("", DataFormatter.DecompressString(DataFormatter.CompressString("")));
            Assert.Throws<FormatException>(() => DataFormatter.DecompressString("不是Base64"));
        }

        [Fact]
        public void CopyTCopiesValuesIntoSeparateObjects()
        {
            List<cpu> original = new List<cpu> { new cpu { id = 1, name = "i5", mark = 12000, TDP = 65.5m, contrast = 1.5m, eye = true } };

            List<cpu> copy = WebApiHelp.CopyT(original);
            AssertSame(original, copy);
            // The original keeps the name i5 after the copy is renamed, so CopyT returns new
            // objects rather than the same references.
            copy[0].name = "i7";

            Assert.Equal("i5", original[0].name);
        }

        [Fact]
        public void ObjectPropertyCompareSortsNullMarksFirstAscendingAndLastDescending()
        {
            List<cpu> cpus = new List<cpu> { new cpu { id = 1, mark = 300 }, new cpu { id = 2 }, new cpu { id = 3, mark = 100 } };
            PropertyDescriptor mark = TypeDescriptor.GetProperties(typeof(cpu))["mark"];

            // Ids 1, 2 and 3 have marks 300, null and 100. Ascending order puts the null first,
            // giving 2, 3, 1, and descending order reverses this to 1, 3, 2.
            cpus.Sort(new ObjectPropertyCompare<cpu>(mark, ListSortDirection.Ascending));
            Assert.Equal(new[] { 2, 3, 1 }, cpus.ConvertAll(c => c.id));
            cpus.Sort(new ObjectPropertyCompare<cpu>(mark, ListSortDirection.Descending));
            Assert.Equal(new[] { 1, 3, 2 }, cpus.ConvertAll(c => c.id));
        }

        [Fact]
        public void ContrastAndEyeRaisePropertyChangedOnlyOnAChange()
        {
            List<string> raised = new List<string>();
            cpu c = new cpu();
            gpu g = new gpu();
            c.PropertyChanged += (s, e) => raised.Add("cpu." + e.PropertyName);
            g.PropertyChanged += (s, e) => raised.Add("gpu." + e.PropertyName);

            // Each value is set twice, but only the first set is a change, so exactly four events
            // arrive in this order.
            c.contrast = 2m; c.contrast = 2m; c.eye = true; c.eye = true;
            g.contrast = 2m; g.contrast = 2m; g.eye = true; g.eye = true;

            Assert.Equal(new[] { "cpu.contrast", "cpu.eye", "gpu.contrast", "gpu.eye" }, raised);
        }
    }
}
