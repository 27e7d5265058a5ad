/*
 * Double-click action codes with explicit values 0 to 2, mirroring the native MSHTML
 * DOCHOSTUIDBLCLK constants.
 */
namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
  public enum DOCHOSTUIDBLCLK
  {
    DOCHOSTUIDBLCLK_DEFAULT       = 0,
    DOCHOSTUIDBLCLK_SHOWPROPERTIES = 1,
    DOCHOSTUIDBLCLK_SHOWCODE      = 2
  };
}
