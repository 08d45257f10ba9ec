/*
 * Scrapes jewel data from a catalog site whose address comes from the CatalogUrl app setting.
 * Parser downloads the first catalog page to read the last page number. It then fetches one
 * listing page for its prices and product links, and opens the first ten product pages. From each
 * one it pulls the name, article, size and weight out of the HTML with FindText or XPath. GetPage
 * does every download, and each product becomes a Jewel with category 1.
 */
using CourseWork_2course_1smstr.Models;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace CourseWork_2course_1smstr
{
    public class WebSiteParser
    {
        // the numbers below are written with a decimal comma before they are parsed
        private static readonly CultureInfo RussianNumbers = CultureInfo.GetCultureInfo("ru-RU");

        /// <summary>
        /// Returns the text between the first case-insensitive match of prefix and the next match
        /// of suffix, or an empty string if either is missing or the two overlap. In
        /// "&lt;b&gt;abc&lt;/b&gt;" with "&lt;b&gt;" and "&lt;/b&gt;", begindex is 0, the suffix
        /// search starts at 2 and finds 6, and Substring(3, 3) gives abc.
        /// </summary>
        public string FindText(string source, string prefix, string suffix)
        {
            var begindex = source.IndexOf(prefix, StringComparison.OrdinalIgnoreCase);
            var endindex = source.IndexOf(suffix, begindex + prefix.Length - 1, StringComparison.OrdinalIgnoreCase);
            if (begindex >= 0 && endindex >= 0 && endindex > begindex && begindex + prefix.Length <= endindex)
            {
                return source.Substring(begindex + prefix.Length, endindex - begindex - prefix.Length);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the text from prefixPos up to the next suffix, or to the end of source when no
        /// suffix follows; the character at prefixPos itself is never taken as the suffix.
        /// </summary>
        public string FindText(string source, int prefixPos, string suffix)
        {
            var endindex = source.IndexOf(suffix, prefixPos + 1, StringComparison.OrdinalIgnoreCase);
            if (endindex < 0)
                return source.Substring(prefixPos);
            return source.Substring(prefixPos, endindex - prefixPos);
        }

        /// <summary>
        /// Returns the body only for a 200 response and an empty string otherwise, decoding with
        /// the server's declared charset when there is one; GetResponse itself throws WebException
        /// for error statuses.
        /// </summary>
        public string GetPage(string url)
        {
            var result = string.Empty;
            var req = (HttpWebRequest)WebRequest.Create(url);
            var response = (HttpWebResponse)req.GetResponse();
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var receiveStream = response.GetResponseStream();
                if (receiveStream != null)
                {
                    StreamReader readStream;
                    if (response.CharacterSet != null)
                    {
                        readStream = new StreamReader(receiveStream, Encoding.GetEncoding(response.CharacterSet));
                    }
                    else
                    {
                        readStream = new StreamReader(receiveStream);
                    }
                    result = readStream.ReadToEnd();
                    readStream.Close();
                }
                response.Close();
            }

            return result;
        }

        public List<Jewel> Parser()
        {
            string baseUrl = ConfigurationManager.AppSettings["CatalogUrl"];
            var html = GetPage(baseUrl);
            var htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(html);
            var lastPageNodes = htmlDoc.DocumentNode.SelectNodes("//*[@class='last']");

            var lastPage = lastPageNodes.Last().InnerText;

            var links = new List<string>();
            // Range(0, last - 2) yields page numbers 0 to last - 3; with a last page of 10 this
            // gives eight links, ?page=0 to ?page=7.
            links.AddRange(Enumerable.Range(0, Convert.ToInt32(lastPage) - 2).Select(el => string.Format("{0}/?page={1}", baseUrl, el)).ToList());

            var urls2Parse = new List<string>();

            // Only links[3], the ?page=3 listing, is read, so this index exists only when the last
            // page is at least 6.
            html = GetPage(links[3]);
            htmlDoc.LoadHtml(html);

            var prices = new List<string>();
            // prices and urls2Parse are later read with the same index, which pairs each price
            // with a product link by their order on the page; the loop below needs at least ten of
            // each.
            prices.AddRange(htmlDoc.DocumentNode.SelectNodes("//*[@class='price__current']").Select(el => el.InnerText).ToList());
            urls2Parse.AddRange(htmlDoc.DocumentNode.SelectNodes("//*[@class='product-card__content']/a").Select(el => el.Attributes["href"].Value).ToList());
            var result = new List<Jewel>();
            for (var i = 0; i < 10; i++)
            {
                html = GetPage(urls2Parse[i]);
                htmlDoc.LoadHtml(html);

                var name = FindText(html, "<h2 class=\"wb-title\">", " Артикул");
                var articul = FindText(html, " Артикул ", "</h2>");
                var size = htmlDoc.DocumentNode.SelectSingleNode("//*[@class='size__num']")?.InnerText ?? "";
                var weight = FindText(html, "<span class=\"selected-weight\">", "</span>");
                // Keeps the text before the ₴ sign and removes spaces, so "1 299 ₴" becomes 1299.
                var price = FindText(prices[i], 0, "₴").Replace(" ", "");
                string weightDigits = "";
                // Keeps only digits and dots, so a weight text such as "3.25 g" becomes 3.25;
                // Double.Parse throws if nothing is left.
                for (var index = 0; index < weight.Length; index++)
                {
                    if (Char.IsNumber(weight[index]) || weight[index] == '.' )
                    {
                        weightDigits += weight[index].ToString();
                    }
                }
                string sizeDigits = "";
                for (var j = 0; j < size.Length; j++)
                {
                    if (Char.IsNumber(size[j]) || size[j] == '.')
                    {
                        sizeDigits += size[j].ToString();
                    }

                }
                Jewel item = new Jewel();
                item.Name = name;
                item.Articul = articul;
                weightDigits = weightDigits.Replace(".", ",");
                item.Weight = Double.Parse(weightDigits, RussianNumbers);
                sizeDigits = sizeDigits.Replace(".", ",");
                // A product with no size element leaves sizeDigits empty, so it gets a null Size
                // instead of a parse error.
                item.Size = sizeDigits == "" ? (double?)null : Double.Parse(sizeDigits, RussianNumbers);
                price = price.Replace(".",",");
                item.Price = Double.Parse(price, RussianNumbers);
                item.Category_id = 1;
                result.Add(item);
            }

            return result;
        }




    }
}
