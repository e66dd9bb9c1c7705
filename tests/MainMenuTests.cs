using UnityEngine;
using Xunit;

namespace Tests
{
    public class MainMenuTests : GameTest
    {
        [Fact]
        public void SettingsPanelTogglesSoundAndCloses()
        {
            Run("click Settings");
            Assert.True(Find("SettingPanel").activeInHierarchy);
            Run("click SettingPanel/Sound");
            Assert.False(ControllerScript.isSoundOn());
            Run("click SettingPanel/Close");
            Assert.Throws<System.ArgumentException>(() => Find("SettingPanel"));
            Assert.True(Find("MainMenuPanel").activeInHierarchy);
        }
    }
}
