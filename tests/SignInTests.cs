/*
 * Signs in, clicks btnGo and expects to land on the channel 56 list with its channel name and
 * record count text.
 */
using Xunit;

namespace ExtModuleCMS.Tests
{
    public class SignInTests
    {
        [Fact]
        public void InitThenGoReachesChannel56List()
        {
            SiteClient client = SiteClient.SignedIn();
            client.Post("btnGo");
            Assert.Contains("ChannelItemPage.aspx?NodeId=56", client.Url);
            Assert.Contains("节目库", client.Html);
            Assert.Contains("记录数：", client.Html);
        }
    }
}
