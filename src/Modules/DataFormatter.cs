/*
 * Moves objects between memory and disk, and between strings and gzip data. DataToFile and
 * FileToData write and read whole object graphs with BinaryFormatter, and report failure as false
 * or default(T) instead of throwing. Reading goes through USerializationBinder, which decides
 * which type names may be loaded. Compress and Decompress apply gzip to byte arrays, and the
 * string pair chains them with UTF-8 and Base64 so text round-trips as printable text.
 */
using System;
using System.IO.Compression;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace 天梯图软件.Modules
{
    public class DataFormatter
    {

        public static bool DataToFile(string FilePath, object data)
        {
            try
            {
                IFormatter formatter = new BinaryFormatter();
                // FileMode.Create replaces any existing file, and FileShare.None keeps other
                // readers out while writing.
                using (Stream stream = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                    formatter.Serialize(stream, data);
            }
            catch (Exception)
            {

                return false;
            }
            return true;
        }

        /// <summary>
        /// 文件（二进制）转换成内存对象数据
        /// </summary>
        /// <typeparam name="T">内存数据类型</typeparam>
        /// <param name="FilePath">磁盘文件地址</param>
        /// <returns></returns>
        public static T FileToData<T>(string FilePath)
        {
            T t;
            try
            {
                IFormatter formatter = new BinaryFormatter();
                formatter.Binder = new USerializationBinder();  //修改binder以读取不同命名空间下的类（主要是以前的文件）
                using (Stream stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    t = (T)formatter.Deserialize(stream);
            }
            catch (Exception)
            {
                // A missing file, a type the binder rejects, or a result that is not a T all end
                // here as default(T), which is null for reference types.
                return default(T);
            }
            return t;
        }




        static public byte[] Compress(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                // leaveOpen is true so that closing Zip, which flushes the gzip trailer into ms,
                // leaves ms readable for the copy below.
                GZipStream Zip = new GZipStream(ms, CompressionMode.Compress, true);
                Zip.Write(data, 0, data.Length);
                Zip.Close();
                byte[] buffer = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(buffer, 0, buffer.Length);
                ms.Close();
                return buffer;
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception that holds only the original message.
                throw new Exception(ex.Message);
            }
        }

        static public byte[] Decompress(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream(data);
                GZipStream Zip = new GZipStream(ms, CompressionMode.Decompress, true);
                MemoryStream output = new MemoryStream();
                byte[] buffer = new byte[0x1000];
                while (true)
                {
                    // Reads up to 4096 bytes per pass until Read returns 0; a 10000-byte payload
                    // needs at least three passes, for example 4096, 4096 and 1808.
                    int count = Zip.Read(buffer, 0, buffer.Length);
                    if (count <= 0)
                    {
                        break;
                    }
                    output.Write(buffer, 0, count);
                }
                Zip.Close();
                ms.Close();
                output.Position = 0;
                buffer = output.ToArray();
                output.Close();
                return buffer;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        static public string CompressString(string str)
        {
            byte[] data = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(str);
            byte[] compressData = Compress(data);
            return Convert.ToBase64String(compressData);
        }
        static public string DecompressString(string str)
        {
            // Input must be Base64 of gzip data, as CompressString produces; anything else throws.
            byte[] compressData = Convert.FromBase64String(str);
            byte[] data = Decompress(compressData);
            return System.Text.Encoding.GetEncoding("UTF-8").GetString(data);
        }


    }
}
