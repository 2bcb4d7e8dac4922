using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The level editor's objects: placing them from a resource tile, the selection's menu
    /// and gizmo, undo and redo, the object list, the property pages, and the camera.</summary>
    public class EditorObjectTests
    {
        const string Panel = "Canvas_Editor/EditorArea/EditorMask/EditorPanel";
        const string Menu = "Canvas/SelectedMenuPanel/";
        const string Page = "Canvas/AttributePanel/modelPage/";

        static void OpenEditor()
        {
            Fresh();
            SceneLogicData.Instance.EditorLevelID = null;
            SceneManager.Load("TDEditor_Marry");
            // The editor's boot ends with the data dictionary.
            Until(() => SceneLogicData.Instance.DataDictAllList != null, 10f);
            ThemeData.ClearResourcesList();
            EventSystem.current.SetSelectedGameObject(null);
        }

        static Vector3 ScreenOf(Vector3 world) => CameraWork.BlindCamera.WorldToScreenPoint(world);

        /// <summary>A frame with a mouse button (0 left, 1 right) pressed, or released.</summary>
        static void Mouse(int button, bool down)
        {
            (down ? Input.mouseDown : Input.mouseUp)[button] = true;
            Engine.Frame();
            Input.mouseDown[button] = Input.mouseUp[button] = false;
            Engine.Run(0.1f);
        }

        /// <summary>A key with Ctrl held, as the IMGUI event each OnGUI reads.</summary>
        static void CtrlKey(KeyCode key)
        {
            Event.current = new Event { type = EventType.KeyDown, control = true, keyCode = key };
            foreach (var mb in Object.FindObjectsOfType<MonoBehaviour>())
                mb.GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(mb, null);
            Event.current = new Event { type = EventType.Layout };
            Engine.Run(0.1f);
        }

        /// <summary>Clicks a resource tile's picture (what the tile hands to placement) and moves the
        /// mouse over the edit panel at a point; the new object follows it until a click.</summary>
        static EObject Pick(string name, Vector3 at)
        {
            CreateEObject.CreateEObjectAnysc(new ToolElementInfo { Type = "1", Name = name, Path = "game/pic/" + name + ".png" });
            Input.mousePosition = ScreenOf(at);
            Engine.Run(0.1f);
            var panel = Get(Panel).transform;
            return panel.GetChild(panel.childCount - 1).GetComponent<IEController>().GetEObject();
        }

        /// <summary>A left click on the edit panel (the input module selects it on the press).</summary>
        static EObject Place(string name, Vector3 at)
        {
            var placed = Pick(name, at);
            EventSystem.current.SetSelectedGameObject(Get(Panel));
            Mouse(0, true);
            return placed;
        }

        static Vector3 At(EObject e) => e.Position.ToVector3();

        static string[] Listed() => Get("Canvas/ObjectShowPanel/ObjectShowView/Content").GetComponentsInChildren<ObjectItem>()
            .Where(i => i.gameObject.activeSelf).Select(i => i.Text_Name.text).ToArray();

        [Fact]
        public void PlacedObjectIsMovedAlongTheGizmosAxisThenUndoneAndRedone()
        {
            OpenEditor();
            var apple = Place("apple", new Vector3(2, 1, 0));
            Assert.Equal(new Vector3(2, 1, 0), At(apple), new Near());
            Assert.Contains(apple, ThemeData.Instance.ThemeResources.TotalObjectList);

            Do("click " + Panel + "/" + apple.ETransform.name);
            Assert.True(Shown(Menu + "button_Move"));
            Do("click " + Menu + "button_Move");
            Assert.True(Shown("EditorWork/ModelControl/MoveAxis/xAxis"));
            Assert.False(Shown("EditorWork/ModelControl/RotateAxis/xAxis"));

            // The X handle is pressed over the object and dragged 3 right and 2 up: only x follows.
            Input.mousePosition = ScreenOf(At(apple));
            ModelControl.Instance.StartDoAction(ControlDirection.X);
            Engine.Run(0.1f);
            Input.mousePosition = ScreenOf(At(apple) + new Vector3(3, 2, 0));
            Engine.Run(0.1f);
            Mouse(0, false);
            Assert.False(ModelControl.Controling);
            Assert.Equal(new Vector3(5, 1, 0), At(apple), new Near());

            // Each record holds the values after its step: the newest is the move, the one before the placing.
            Do("click Canvas/OperationRecord/Button_Back", "click Canvas/OperationRecord/Button_Back");
            Assert.Equal(new Vector3(2, 1, 0), At(apple), new Near());
            Do("click Canvas/OperationRecord/Button_Fword");
            Assert.Equal(new Vector3(5, 1, 0), At(apple), new Near());
            Assert.Equal(5f, float.Parse(Get(Page + "modelPos/x").GetComponent<UnityEngine.UI.InputField>().text), 1);
        }

        [Fact]
        public void PlacingCopyingDeletingAndClearingTheScene()
        {
            OpenEditor();
            // A right click cancels; a left click outside the edit panel drops the object too.
            var pear = Pick("pear", new Vector3(-2, 0, 0));
            Mouse(1, true);
            Assert.True(pear.ETransform == null);
            pear = Pick("pear", new Vector3(-2, 0, 0));
            Mouse(0, true);
            Assert.True(pear.ETransform == null);
            Assert.Empty(ThemeData.Instance.ThemeResources.TotalObjectList);

            var apple = Place("apple", new Vector3(2, 1, 0));
            pear = Place("pear", new Vector3(-2, 0, 0));
            Assert.Equal(new[] { "apple", "pear" }, Listed());
            Do("set Canvas/ObjectShowPanel/InputField pe", "click Canvas/ObjectShowPanel/SearchBtn");
            Assert.Equal(new[] { "pear" }, Listed());

            // The copy follows the mouse as a new object with its own id.
            Do("click " + Panel + "/" + apple.ETransform.name, "click " + Menu + "button_Copy");
            Input.mousePosition = ScreenOf(new Vector3(-3, -1, 0));
            Engine.Run(0.1f);
            EventSystem.current.SetSelectedGameObject(Get(Panel));
            Mouse(0, true);
            var copy = ThemeData.Instance.ThemeResources.TotalObjectList.Last();
            Assert.Equal("apple", copy.Name);
            Assert.NotEqual(apple.ID, copy.ID);
            Assert.Equal(new Vector3(-3, -1, 0), At(copy), new Near());

            string path = Panel + "/" + apple.ETransform.name;
            Do("click " + path, "click " + Menu + "button_Delete");
            Assert.DoesNotContain(apple, ThemeData.Instance.ThemeResources.TotalObjectList);
            Assert.Null(Get(path));

            Do("click Canvas/OperationRecord/Button_Clear");
            Assert.Equal(new[] { "是否清空场景？" }, Messages());
            Do("click MessageBox/OK");
            Assert.Empty(ThemeData.Instance.ThemeResources.TotalObjectList);
            // The editor starts again, through the jump scene, on an empty panel.
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "TDEditor_Marry" && Get(Panel) != null, 10));
            Assert.Equal(0, Get(Panel).transform.childCount);
        }

        [Fact]
        public void RotateAndScaleHandlesTurnAndStretchTheSelection()
        {
            OpenEditor();
            var apple = Place("apple", new Vector3(0, 0, 0));
            Do("click " + Panel + "/" + apple.ETransform.name, "click " + Menu + "button_Scale");
            Assert.True(Shown("EditorWork/ModelControl/ScaleAxis/xyzAxis"));
            Input.mousePosition = ScreenOf(At(apple) + new Vector3(1, 0, 0));
            ModelControl.Instance.StartDoAction(ControlDirection.X);
            Engine.Run(0.1f);
            // A drag of 5 along the axis adds a tenth of it to the object's own x scale.
            Input.mousePosition = ScreenOf(At(apple) + new Vector3(6, 0, 0));
            Engine.Run(0.1f);
            Mouse(0, false);
            Assert.Equal(1.5f, apple.ETransform.localScale.x, 2);
            Assert.Equal(1f, apple.ETransform.localScale.y, 3);

            // Ctrl+E swaps the gizmo to rotation; dragging the Z ring a quarter turn turns the object about z.
            CtrlKey(KeyCode.E);
            Assert.True(Shown("EditorWork/ModelControl/RotateAxis/zAxis"));
            Input.mousePosition = ScreenOf(At(apple) + new Vector3(1, 0, 0));
            ModelControl.Instance.StartDoAction(ControlDirection.Z);
            Engine.Run(0.1f);
            Input.mousePosition = ScreenOf(At(apple) + new Vector3(0, 1, 0));
            Engine.Run(0.1f);
            Mouse(0, false);
            Assert.Equal(90f, apple.ETransform.eulerAngles.z, 0);
        }

        [Fact]
        public void ThePropertyPagesShowTheSelectionAndWriteItsEdits()
        {
            OpenEditor();
            var apple = Place("apple", new Vector3(2, 1, 0));
            Do("click " + Panel + "/" + apple.ETransform.name);
            Assert.Equal("apple", Get(Page + "modelName").GetComponent<UnityEngine.UI.InputField>().text);
            Assert.True(Shown("Canvas/AttributePanel/eduElementPage/toggleResult"));

            Do("set " + Page + "modelPos/x 4", "set " + Page + "modelName red apple");
            Assert.Equal(new Vector3(4, 1, 0), At(apple), new Near());
            Assert.Equal("red apple", apple.Name);
            Do("set Canvas/AttributePanel/eduElementPage/toggleResult on");
            Assert.True(((UIElementObject)apple).BResult);

            // An empty id is refused and the old one written back.
            string id = apple.ID;
            Do("set " + Page + "modelID ");
            Assert.Equal(new[] { "编号不能为空!" }, Messages());
            Assert.Equal(id, apple.ID);
            Assert.Equal(id, Get(Page + "modelID").GetComponent<UnityEngine.UI.InputField>().text);
        }

        [Fact]
        public void TheAudioAndLinePagesWriteTheirSettings()
        {
            OpenEditor();
            // A sound tile places an audio object; its page sets the loop and the source.
            CreateEObject.CreateEObjectAnysc(new ToolElementInfo { Type = "2", Name = "song", Path = "game/audio/song.mp3" });
            Input.mousePosition = ScreenOf(new Vector3(1, 1, 0));
            Engine.Run(0.1f);
            EventSystem.current.SetSelectedGameObject(Get(Panel));
            Mouse(0, true);
            var song = (AudioObject)ThemeData.Instance.ThemeResources.TotalObjectList.Last();
            const string Audio = "Canvas/AttributePanel/audioPage/";
            Do("click " + Panel + "/" + song.ETransform.name);
            Assert.Equal("game/audio/song.mp3", Get(Audio + "InputField_SourceUrl").GetComponent<UnityEngine.UI.InputField>().text);
            Do("set " + Audio + "Toggle_Loop on", "set " + Audio + "InputField_SourceUrl game/audio/bell.mp3");
            Assert.True(song.Loop);
            Assert.Equal("game/audio/bell.mp3", song.RefPrefabPath);

            // The level tab shows the line page for a line level; a size past 80 is held at 80.
            ThemeData.Instance.EduMenuData.Channel = "line";
            Do("set Canvas/AttributePanel/Toggle_Level on");
            const string Line = "Canvas/AttributePanel/lineSegmentPage/";
            Assert.True(Shown(Line + "LineColorBtn"));
            Do("set " + Line + "LineSizeInput 100");
            Assert.Equal(80, ThemeData.Instance.LevelData.LineInfo.LineSize);
            Do("click " + Line + "LineColorBtn");
            Assert.True(ColorPanel.Instance.gameObject.activeInHierarchy);
            ColorPanel.Instance.GetComponentInChildren<SpringGUI.ColorPicker>().Pick(Color.red);
            Assert.Equal(Color.red, ThemeData.Instance.LevelData.LineInfo.LineNormolcolor.ToColor());
        }

        [Fact]
        public void TheCameraZoomsFromTheSliderAndFocusesTheSelection()
        {
            OpenEditor();
            // The view is fitted to the edit area: 1440 x 810 in the middle of 1920 x 1080.
            Assert.True(Until(() => Mathf.Abs(CameraWork.BlindCamera.rect.width - 0.75f) < 0.02f, 3));
            Assert.Equal(0.125f, CameraWork.BlindCamera.rect.x, 1);
            // The editor starts in the 2-D front view, where the slider sets the view's size.
            var rig = CameraWork.Instance.MaxCamera;
            Assert.True(CameraWork.BlindCamera.orthographic);
            Do("set Canvas/TargetControl/slider_View 4");
            Assert.True(Until(() => Mathf.Abs(CameraWork.BlindCamera.orthographicSize - 4) < 0.1f, 5));

            var apple = Place("apple", new Vector3(2, 1, 0));
            Do("click " + Panel + "/" + apple.ETransform.name);
            CtrlKey(KeyCode.F);
            Assert.Equal(At(apple), rig.Target.position, new Near());

            // The empty area drops the selection, and with it the menu; focusing then aims at the origin.
            Do("click Canvas/SelectUI");
            Assert.Null(SelectObjectSingleton.CurrentSelected);
            Assert.False(Shown(Menu + "button_Move"));
            CtrlKey(KeyCode.F);
            Assert.Equal(Vector3.zero, rig.Target.position);

            CameraWork.ChangeCameraType(MaxCameraType.TwoTop);
            Assert.True(CameraWork.BlindCamera.orthographic);
            Assert.Equal(rig.Target.position + Vector3.up * 500, rig.transform.position, new Near());
            // The rig stays above the target, the camera looking down, once frames have run.
            Player.Settle(0.5f);
            Assert.Equal(rig.Target.position + Vector3.up * 500, rig.transform.position, new Near());
            Assert.Equal(Vector3.down, CameraWork.BlindCamera.transform.forward, new Near());
        }

        class Near : System.Collections.Generic.IEqualityComparer<Vector3>
        {
            public bool Equals(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.05f;
            public int GetHashCode(Vector3 v) => 0;
        }
    }
}
