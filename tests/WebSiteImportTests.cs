/*
 * Checks the website import against the local ShopSite server: it must save the ten rings of
 * catalog page three under two cultures and save nothing on a second run. Also checks FindText,
 * which cuts text between two markers.
 */
using CourseWork_2course_1smstr.Models;
using ShopSiteStandIn;
using System.Configuration;
using System.Globalization;
using System.Linq;
using Xunit;

namespace CourseWork_2course_1smstr.Tests
{
    public class WebSiteImportTests : FreshDatabase
    {
        [Theory]
        [InlineData("ru-RU")]
        [InlineData("en-US")]
        public void ParserSaver_ImportsTenRingsFromPageThree_AndNoneTwice(string cultureName)
        {
            // Sixty rings make six pages. Ring 25, on page three, has no size, to cover that case.
            // Prices such as 2000 + 125.5 × 21 = 4635.5 are rendered with a space separator ("4
            // 635.5").
            var rings = Enumerable.Range(0, 60).Select(i => new Jewel
            {
                Name = "Золотое кольцо " + i,
                Articul = "K" + (1000 + i),
                Weight = 1.5 + i % 7 * 0.5,
                Size = i == 25 ? (double?)null : 15 + i % 5 * 0.5,
                Price = 2000 + 125.5 * i
            }).ToList();
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Runs under ru-RU, whose decimal separator is a comma, and under en-US, so that
            // parsing the rendered "." numbers cannot depend on the current culture.
            CultureInfo.CurrentCulture = new CultureInfo(cultureName);
            try
            {
                using (ShopSite site = new ShopSite(rings))
                {
                    Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    config.AppSettings.Settings.Remove("CatalogUrl");
                    // Points the CatalogUrl app setting at the local server. RefreshSection makes
                    // ConfigurationManager read the saved file again instead of its cached
                    // section.
                    config.AppSettings.Settings.Add("CatalogUrl", site.CatalogUrl);
                    config.Save();
                    ConfigurationManager.RefreshSection("appSettings");

                    Assert.Equal(10, Data.ParserSaver(new WebSiteParser().Parser()));
                    // Parsing the same site again must add no jewels.
                    Assert.Equal(0, Data.ParserSaver(new WebSiteParser().Parser()));
                }
            }
            finally
            {
                // Restores the culture even when an assertion fails, so later tests run under the
                // original one.
                CultureInfo.CurrentCulture = culture;
            }

            // Page three holds rings 20 to 29, which must be saved in that order, all in category
            // 1.
            var pageThree = rings.Skip(2 * ShopSite.RingsPerPage).Take(10).ToList();
            var saved = Data.GetJewels("asc", "Номер");
            Assert.Equal(pageThree.Select(r => r.Articul), saved.Select(j => j.Articul));
            Assert.Equal(pageThree.Select(r => r.Name), saved.Select(j => j.Name));
            Assert.Equal(pageThree.Select(r => r.Weight), saved.Select(j => j.Weight));
            Assert.Equal(pageThree.Select(r => r.Size), saved.Select(j => j.Size));
            Assert.Equal(pageThree.Select(r => r.Price), saved.Select(j => j.Price));
            Assert.All(saved, j => Assert.Equal(1, j.Category_id));
        }

        [Fact]
        public void FindText_TakesTheTextBetweenOrNothing()
        {
            WebSiteParser parser = new WebSiteParser();

            Assert.Equal("Кольцо", parser.FindText("<h2 class=\"wb-title\">Кольцо Артикул 12</h2>", "<h2 class=\"wb-title\">", " Артикул"));
            // When the start marker is absent, or the end marker is absent, FindText returns an
            // empty string, not null.
            Assert.Equal(string.Empty, parser.FindText("<h2>Кольцо</h2>", "<h3>", "</h3>"));
            Assert.Equal(string.Empty, parser.FindText("<h2>Кольцо", "<h2>", "</h2>"));
        }
    }
}
