/*
 * Bundles one Colors, Fonts, Positions and Images instance with a magenta color key, so screens
 * holding one service share one set of drawing resources.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace CT7x.Shell
{
  public class GraphicsService
  {
    public GraphicsService()
    {
      this.Colors = new Colors();
      this.Fonts = new Fonts();
      this.Positions = new Positions();
      this.Images = new Images();

      // Low and high key are both Magenta, so only exactly magenta pixels turn transparent when an
      // image is drawn with Transparency.
      Transparency = new ImageAttributes();
      Transparency.SetColorKey(Color.Magenta, Color.Magenta);
    }

    public ImageAttributes Transparency { get; private set; }
    public Colors Colors { get; private set; }
    public Fonts Fonts { get; private set; }
    public Positions Positions { get; private set; }
    public Images Images { get; private set; }
  }
}
