/*
 * Host UI mode codes with explicit values 0 and 1, mirroring the native MSHTML DOCHOSTUITYPE
 * constants.
 */
namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
  public enum DOCHOSTUITYPE
  {
    DOCHOSTUITYPE_BROWSE = 0,
    DOCHOSTUITYPE_AUTHOR = 1
  };
}
