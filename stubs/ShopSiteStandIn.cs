// Stand-in for the shop's website, for the tests on machines that can't reach it.
// A small HTTP server on 127.0.0.1 at a free port that renders, from the rings its caller hands it,
// the pages in the forms WebSiteParser reads: the catalog with its pager, listing pages of product cards
// ("?page=N", ten cards a page) and each ring's page. Nothing is stored: every page is made from the data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using CourseWork_2course_1smstr.Models;

namespace ShopSiteStandIn
{
    public class ShopSite : IDisposable
    {
        public const int RingsPerPage = 10;

        private static readonly NumberFormatInfo PriceFormat = new NumberFormatInfo { NumberGroupSeparator = " ", NumberDecimalSeparator = "." };
        private readonly HttpListener listener = new HttpListener();
        private readonly List<Jewel> rings;
        private readonly string root;

        public ShopSite(List<Jewel> rings)
        {
            this.rings = rings;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(root);
            listener.Start();
            Task.Run(Serve);
        }

        public string CatalogUrl => root + "catalog/koltsa";

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                string page = Render(context.Request.Url);
                if (page == null)
                {
                    context.Response.StatusCode = 404;
                    page = "";
                }
                byte[] body = Encoding.UTF8.GetBytes(page);
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private string Render(Uri url)
        {
            if (url.AbsolutePath.StartsWith("/product/"))
            {
                string articul = Uri.UnescapeDataString(url.AbsolutePath.Substring("/product/".Length));
                Jewel ring = rings.FirstOrDefault(r => r.Articul == articul);
                return ring == null ? null : RingPage(ring);
            }
            int.TryParse(HttpUtility.ParseQueryString(url.Query)["page"], out int number);
            return CatalogPage(Math.Max(number, 1));
        }

        private string CatalogPage(int number)
        {
            int pages = (rings.Count + RingsPerPage - 1) / RingsPerPage;
            StringBuilder html = new StringBuilder("<html><body><div class=\"catalog\">");
            foreach (Jewel ring in rings.Skip((number - 1) * RingsPerPage).Take(RingsPerPage))
            {
                html.Append("<div class=\"product-card\"><div class=\"product-card__content\">")
                    .Append($"<a href=\"{root}product/{Uri.EscapeDataString(ring.Articul)}\">{HttpUtility.HtmlEncode(ring.Name)}</a>")
                    .Append($"<div class=\"price\"><span class=\"price__current\">{ring.Price.ToString("#,0.##", PriceFormat)} ₴</span></div>")
                    .Append("</div></div>");
            }
            html.Append("</div><ul class=\"pager\">");
            for (int page = 1; page <= pages; page++)
                html.Append($"<li><a class=\"{(page == pages ? "last" : "page")}\" href=\"?page={page}\">{page}</a></li>");
            return html.Append("</ul></body></html>").ToString();
        }

        private static string RingPage(Jewel ring)
        {
            return "<html><body>"
                + $"<h2 class=\"wb-title\">{HttpUtility.HtmlEncode(ring.Name)} Артикул {HttpUtility.HtmlEncode(ring.Articul)}</h2>"
                + (ring.Size == null ? "" : $"<div class=\"sizes\"><span class=\"size__num\">{ring.Size.Value.ToString(CultureInfo.InvariantCulture)}</span></div>")
                + $"<div class=\"weight\">Вес: <span class=\"selected-weight\">{ring.Weight.ToString(CultureInfo.InvariantCulture)} г</span></div>"
                + "</body></html>";
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
