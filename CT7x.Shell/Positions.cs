/*
 * Holds one layout value, the header text left offset, 78.
 */
namespace CT7x.Shell
{
  public class Positions
  {
    public Positions()
    {
      HeaderBlockTextLeft = 78;
    }
    public int HeaderBlockTextLeft { get; set; }
  }
}
