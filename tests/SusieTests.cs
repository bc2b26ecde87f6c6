/*
 * Loads Susie plug-ins from a folder holding a working ppm.spi and a broken.spi that is only text.
 * It then decodes a generated PPM at a zoom percentage and into a bounding box through the shared
 * SusiePluginManager. Because the manager comes from GetInstance, the test removes its progress
 * handler and frees every plug-in at the end.
 */
using System.Drawing;
using System.IO;
using System.Text;
using LANLALOR.UnmanageUtil;
using Xunit;

namespace LANLALOR.Tests
{
	/// <summary>
	/// Susie plug-ins through SusiePluginManager as ViewerHelper uses it: the PPM plug-in of stubs/susie beside a broken *.spi.
	/// </summary>
	public class SusieTests
	{
		[Fact]
		public void LoadsGoodPluginReportsBrokenOneAndDecodesAtZoomAndIntoBox()
		{
			string dir = TestUtil.NewDir();
			File.Copy(Path.Combine(TestUtil.OutDir, "plugins", "ppm.spi"), Path.Combine(dir, "ppm.spi"));
			File.WriteAllText(Path.Combine(dir, "broken.spi"), "not a library");
			SusiePluginManager manager = SusiePluginManager.GetInstance();
			int rows = 0;
			ProgressCallback progress = (num, denom, data) => { rows++; return 0; };
			manager.OnProgressCallback += progress;

			// LoadPlugins still loads the good plug-in but ends by throwing FileLoadException
			// naming the broken file, so PluginList afterwards holds only ppm.spi.
			FileLoadException ex = Assert.Throws<FileLoadException>(() => manager.LoadPlugins(dir));
			Assert.True(ex.Message.Contains("broken.spi"), ex.Message);
			SusiePluginOperator plugin = (SusiePluginOperator)Assert.Single(manager.PluginList);
			Assert.Equal("ppm.spi", plugin.PluginName);
			Assert.Equal("PPM (P6) plug-in", plugin.AboutInfo);

			// 40x30 picture in quadrants: red, green over blue, white.
			string ppm = Path.Combine(dir, "quad.ppm");
			using (FileStream fs = File.Create(ppm))
			{
				byte[] header = Encoding.ASCII.GetBytes("P6\n# test\n40 30\n255\n");
				fs.Write(header, 0, header.Length);
				for (int y = 0; y < 30; y++)
					for (int x = 0; x < 40; x++)
						fs.Write(y < 15 ? (x < 20 ? new byte[] { 255, 0, 0 } : new byte[] { 0, 255, 0 }) : (x < 20 ? new byte[] { 0, 0, 255 } : new byte[] { 255, 255, 255 }), 0, 3);
			}
			File.WriteAllText(Path.Combine(dir, "text.ppm"), "plain text, not a picture");
			File.WriteAllText(Path.Combine(dir, "text.txt"), "plain text");
			Assert.True(manager.IsSupported(ppm));
			// Support is judged by content as well as extension: a .ppm file holding text is
			// refused.
			Assert.False(manager.IsSupported(Path.Combine(dir, "text.ppm")));
			Assert.False(manager.IsSupported(Path.Combine(dir, "text.txt")));

			Size srcSize;
			// 200 is a percentage: 40x30 doubles to 80x60, while srcSize receives the picture's
			// own size.
			Bitmap zoomed = (Bitmap)manager.GetImage(ppm, 200, out srcSize);
			Assert.Equal(new Size(40, 30), srcSize);
			Assert.Equal(new Size(80, 60), zoomed.Size);
			// Fitting 40x30 into 20x20 keeps the aspect ratio: the width limits the scale to one
			// half, giving 20x15.
			Bitmap fitted = (Bitmap)manager.GetImage(ppm, new Size(20, 20), out srcSize);
			Assert.Equal(new Size(20, 15), fitted.Size);
			foreach (Bitmap bmp in new Bitmap[] { zoomed, fitted })
			{
				int w = bmp.Width, h = bmp.Height;
				Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(w / 4, h / 4).ToArgb());
				Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(w * 3 / 4, h / 4).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(w / 4, h * 3 / 4).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(w * 3 / 4, h * 3 / 4).ToArgb());
			}
			// 60 is twice the picture's 30 rows, which matches one progress call per source row
			// for each of the two decodes.
			Assert.Equal(60, rows);

			manager.OnProgressCallback -= progress;
			manager.FreeAllPlugin();
		}
	}
}
