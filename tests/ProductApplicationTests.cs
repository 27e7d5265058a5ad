/*
 * Starts the desktop form's product on the form's own UI. It checks that the single menu option
 * registered carries the HELLO command and its image, and that invoking it writes the expected
 * message to the form's status.
 */
using Desktop;
using Xunit;

namespace CalbeTro.Tests
{
    [Collection("platform")]
    public class ProductApplicationTests
    {
        [Fact]
        public void TheProductsMenuOptionInvokesTheHandlerItRegistered()
        {
            using (var env = new TestEnvironment())
            using (var oDesktop = new DesktopForm())
            {
                // Site is assigned before Startup so that what Startup registers lands on
                // oDesktop.UI, which the assertions read.
                oDesktop.Product.Site = oDesktop.UI;
                oDesktop.Product.Startup();

                Option oOption = Assert.Single((Options)oDesktop.UI.Menu.Options);
                Assert.Equal(ProductApplication.HELLO, oOption.Command.Name);
                Assert.Equal("16x16", oDesktop.UI.Images.Images[ProductApplication.HELLO]);
                oOption.Command.InvokeCommand(null);
                Assert.Equal("Hello from Accounts.", oDesktop.Status);
            }
        }
    }
}
