using System.Linq;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The hall's buttons, its tips and its tutorial overlay.</summary>
    public class HallTests
    {
        [Fact]
        public void HallOpensTheRankWithThePodiumAndTheChildsOwnPlace()
        {
            FreshHall();
            LogIn("13700000000", "123456");
            Do("click " + Hall + "Button_PaiHang");
            const string rank = "Canvas/PageGroup/RankPage(Clone)/";
            // The two children with results, best first (the seed's 小红 leads, and tests only add to her results);
            // the one logged in is 小刚.
            Assert.Equal("昵称：小红", Text(rank + "First/textName"));
            Assert.Equal("昵称：小刚", Text(rank + "Second/textName"));
            Assert.Equal("2", Text(rank + "textSelfRankNum"));
            Assert.False(Shown(rank + "Third"));
        }

        [Fact]
        public void OnlineTeachingWithoutAnOrderedClassShowsTheOrderTip()
        {
            FreshHall();
            Assert.True(Shown(Hall + "go_Tutorial"));
            LogIn("13700000000", "123456");
            Do("click " + Hall + "Button_JiaoXue");
            Assert.True(Shown(Hall + "objTipPlane/TipOrder"));
            Assert.False(Shown(Hall + "objTipPlane/TipNormol"));
            Do("click " + Hall + "Button_Service");
            Assert.True(Shown(Hall + "serverPage"));
            Assert.Equal(Server.Store.Str(Server.Store.App["company"], "csEmail"), Text(Hall + "serverPage/textEmail"));
            Do("click " + Hall + "serverPage/button_Quit", "click " + Hall + "objTipPlane/ButtonOrderClass");
            Assert.True(Shown(Parent.TrimEnd('/')));
        }
    }
}
