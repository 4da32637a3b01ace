using System.Threading.Tasks;
using System.Windows.Forms;
using Dalrotro.Common.PluginUtils;
using Xunit;

namespace Dalrotro.Common.Tests
{
    public class ControlTests
    {
        [Fact]
        public void TheControlConstructsWithItsSeventeenIcons()
        {
            Ui.Run(() =>
            {
                var control = new LxFoldersAndDocumentsControl();
                Assert.Equal(17, Ui.Get<ImageList>(control, "imageList1").Images.Count);
                return Task.CompletedTask;
            });
        }
    }
}
