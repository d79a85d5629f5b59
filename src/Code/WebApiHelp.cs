/*
 * Talks to a JSON web service whose base address is ServerUrl. The static constructor builds one
 * shared HttpClient with gzip decompression and a JSON Accept header. Get uses that client, blocks
 * on the request, and hands the response to GetResult, which returns either the deserialized
 * object or the server's error text. DownLoadFile uses its own WebClient, and CopyT reuses the
 * JSON serializer to make deep copies.
 */
using System;
using System.Net.Http;
using System.Web.Script.Serialization;
using System.Net;

namespace 天梯图软件.Code
{
    public static class WebApiHelp
    {
        /// <summary>
        /// Prefixed as-is to every relative url passed to Get and DownLoadFile.
        /// </summary>
        public static string ServerUrl = "http://ladder-server.example:8081/";
        public static string Ticket = null;

        private static HttpClient httpClient;
        static WebApiHelp()
        {
            HttpClientHandler handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
            httpClient = new HttpClient(handler);
            httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
        }

        /// <summary> 从服务器获取数据 </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <param name="url">/api/....</param>
        /// <returns></returns>
        public static Tuple<T, string> Get<T>(string url)
        {
            HttpResponseMessage response = httpClient.GetAsync(ServerUrl + url).Result;
            return GetResult<T>(response);
        }

        public static Tuple<T, string> GetResult<T>(HttpResponseMessage response)
        {
            string resultstr = response.Content.ReadAsStringAsync().Result;
            // On a 2xx status Item2 stays null, so callers test it to tell success from failure;
            // otherwise Item1 is default(T) and Item2 carries the raw body.
            if (response.IsSuccessStatusCode)
            {
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                T result = jsonSerializer.Deserialize<T>(resultstr);
                return new Tuple<T, string>(result, null);
            }
            else
            {
                return new Tuple<T, string>(default(T), resultstr);
            }
        }

        /// <summary> 从服务器下载文件 </summary>
        /// <param name="url"></param>
        /// <param name="saveFileName">保存的路径及文件名</param>
        /// <returns></returns>
        public static bool DownLoadFile(string url, string saveFileName)
        {
            try
            {
                WebClient wc = new WebClient();
                wc.DownloadFile(ServerUrl + url, saveFileName);
            }
            catch (Exception)
            {

                // Any failure, whether network or disk, is reported only as false.
                return false;
            }
            return true;
        }


        /// <summary> 深拷贝T对象,使用Json解析功能.接口要求为可串行化 </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="o"></param>
        /// <returns></returns>
        public static T CopyT<T>(T o)
        {
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            // Only what JavaScriptSerializer writes survives the round trip, so non-public state
            // is not carried into the copy.
            return jsonSerializer.Deserialize<T>(jsonSerializer.Serialize(o));
        }
    }
}
