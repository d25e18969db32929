/*
 * Checks that category and drawer icons are drawn from SVG assets as PictureDrawable objects with
 * an intrinsic height of 24. A second test swaps in a copied asset folder with one broken file. It
 * checks that this row gets no icon, the next row still gets its icon, and no error is raised.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using Cytalio.Droid.Activities;
using Xunit;

namespace Cytalio.Tests.App
{
    public class SvgIconTests : AppTest
    {
        static Drawable[] Icons(string id) => AndroidHost.Invoke(() => AndroidHost.FindViews(id).Select(v => ((ImageView)v).Drawable).ToArray());

        [Fact]
        public void CategoryAndDrawerIconsComeFromTheirSvgAssets()
        {
            StartPastTour();
            var icons = Icons("cat_icon").Concat(Icons("nav_icon")).ToList();
            // Five category rows and four drawer items.
            Assert.Equal(5 + 4, icons.Count);
            Assert.All(icons, d => Assert.Equal(24, Assert.IsType<PictureDrawable>(d).IntrinsicHeight));
        }

        [Fact]
        public void ABrokenSvgLeavesItsRowWithoutIconAndTheAppRunning()
        {
            StartPastTour();
            var assets = AndroidHost.AssetsDir;
            // A unique temporary copy keeps the real assets untouched.
            var copy = Path.Combine(Path.GetTempPath(), "svg-assets-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
            {
                var to = Path.Combine(copy, Path.GetRelativePath(assets, file));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to);
            }
            // Replaces category 97's icon with content that is not an SVG drawing.
            File.WriteAllText(Path.Combine(copy, "cat_97.svg"), "<html>no drawing</html>");
            AndroidHost.AssetsDir = copy;
            try
            {
                // Starts MainActivity directly with a "data" extra of two categories, as the
                // splash would.
                AndroidHost.StartActivity(new Intent(AndroidHost.Application, typeof(MainActivity))
                    .PutExtra("data", "[{\"id\":97,\"title\":\"Сломанная\",\"ideas\":\"1\"},{\"id\":1,\"title\":\"Производство\",\"ideas\":\"35\"}]"));
                Until(() => Text("cat_title") == "Сломанная", "the rows");
                var icons = Icons("cat_icon");
                // The broken category gets no drawable, while the next row still gets its icon.
                Assert.Null(icons[0]);
                Assert.IsType<PictureDrawable>(icons[1]);
                Assert.Empty(AndroidHost.Errors);
            }
            finally
            {
                // Restores the original folder before deleting the copy, so later tests read
                // intact assets.
                AndroidHost.AssetsDir = assets;
                Directory.Delete(copy, true);
            }
        }
    }
}
