using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void MyToggleClickFlipsStateShowsItsMarkAndReports()
        {
            EngineSetup.Init();
            var toggle = new GameObject("Toggle").AddComponent<MyToggle>();
            bool reported = false;
            toggle.onValueChanged.AddListener(v => reported = v);

            ExecuteEvents.Execute<IPointerClickHandler>(toggle.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

            Assert.True(toggle.IsOn);
            Assert.True(reported);
            Assert.True(toggle.transform.Find("image_IsOn").GetComponent<UnityEngine.UI.Image>().enabled);
            ExecuteEvents.Execute<IPointerClickHandler>(toggle.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            Assert.False(toggle.IsOn);
            Assert.False(reported);
            Assert.False(toggle.transform.Find("image_IsOn").GetComponent<UnityEngine.UI.Image>().enabled);
        }
    }
}
