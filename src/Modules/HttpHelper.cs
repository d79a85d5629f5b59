/*
 * Fetches a URL with a GET request and returns the whole response body, always decoded as UTF-8
 * whatever charset the server declares.
 */
using System.Text;
using System.Net;
using System.IO;

namespace 天梯图软件.Modules
{
    public class HttpHelper
    {
        public static string getHtml(string url)
        {

            System.Net.WebRequest wRequest = System.Net.WebRequest.Create(url);
            System.Net.WebResponse wResponse = wRequest.GetResponse();
            Stream mystream = wResponse.GetResponseStream();
            StreamReader reader = new StreamReader(mystream, Encoding.UTF8);
            string strResult = reader.ReadToEnd();
            mystream.Close();
            reader.Close();
            return strResult;
        }
    }
}
