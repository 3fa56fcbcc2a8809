using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void SplashShowsProgressThenLoadsTheMenu()
        {
            Host.LoadScene("Splash");
            Slider slider = Find<Slider>("LoadingSlider");
            Host.Seconds(4.5f);
            Assert.Equal(0f, slider.value);
            Host.Frames(3);
            Assert.InRange(slider.value, 0.2f, 1f);
            Host.Seconds(1f);
            Assert.Equal("Lobby", Host.ActiveScene);
        }
    }
}
