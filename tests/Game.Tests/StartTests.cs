/*
 * Loads the init scene and checks that its loading text changes within 0.15 s. It then checks that
 * mainmenu is the active scene one second later.
 */
using StandIn;
using Xunit;

namespace Game.Tests
{
    public class StartTests : Harness
    {
        [Fact]
        public void InitAnimatesTheLoadingTextThenLoadsTheMainMenu()
        {
            Engine.LoadNow("init");
            Engine.Run(1);
            string first = Do("text txt_loading");
            Do("wait 0.15");
            Assert.NotEqual(first, Do("text txt_loading"));
            Assert.StartsWith("loading", Do("text txt_loading"));
            Do("wait 1");
            Assert.StartsWith("active: mainmenu", Do("scene"));
        }
    }
}
