using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The level editor's objects (placing, the selection's menu and gizmo, undo), their
    /// property pages, and its camera.</summary>
    public class EditorObjectTests
    {
        const string Panel = "Canvas_Editor/EditorArea/EditorMask/EditorPanel/";

        static void OpenEditor()
        {
            EngineSetup.Init();
            SceneTable.Install();
            SceneLogicData.Instance.EditorLevelID = null;
            SceneManager.Load("TDEditor_Marry");
            Player.Settle(1f);
            ThemeData.ClearResourcesList();
        }

        static Vector3 Screen(Vector3 world) => CameraWork.BlindCamera.WorldToScreenPoint(world);

        /// <summary>One frame with the button pressed (0 left, 1 right) or released.</summary>
        static void Mouse(int button, bool down)
        {
            (down ? Input.mouseDown : Input.mouseUp)[button] = true;
            Engine.Frame();
            Input.mouseDown[button] = Input.mouseUp[button] = false;
        }

        /// <summary>What a resource tile hands to placement, then the mouse over the edit panel at a point.</summary>
        static EObject Place(string name, Vector3 at)
        {
            CreateEObject.CreateEObjectAnysc(new ToolElementInfo { Type = "1", Name = name, Path = "game/pic/" + name + ".png" });
            Input.mousePosition = Screen(at);
            Engine.Run(0.1f);
            var panel = Get(Panel.TrimEnd('/')).transform;
            return panel.GetChild(panel.childCount - 1).GetComponent<IEController>().GetEObject();
        }

        [Fact]
        public void Scratch()
        {
            OpenEditor();
            var apple = Place("apple", new Vector3(2, 1, 0));

            Console.WriteLine("pos " + apple.Position.ToVector3());
            EventSystem.current.SetSelectedGameObject(Get("Canvas_Editor/EditorArea/EditorMask/EditorPanel"));
            Mouse(0, true);
            Engine.Run(0.2f);
            Console.WriteLine("list " + ThemeData.Instance.ThemeResources.TotalObjectList.Count);
            Do("click " + Panel + apple.ETransform.name);
            Do("show");
            Do("click Canvas/SelectedMenuPanel/button_Move");
            Console.WriteLine("shown " + Shown("EditorWork/ModelControl/MoveAxis/xAxis") + " " + Shown("EditorWork/ModelControl/RotateAxis/xAxis"));
            var at = apple.Position.ToVector3();
            Input.mousePosition = Screen(at);
            var pf = Get("EditorWork/ModelControl/ControlColliderPrefab");
            Console.WriteLine("pf " + pf + " " + pf?.transform.childCount);
            foreach (var ec in Resources.FindObjectsOfTypeAll<EController>()) Console.WriteLine("ec " + ec.name + " " + ec.transform.parent?.name + " " + (ec == null));
            ModelControl.Instance.StartDoAction(ControlDirection.X);
            foreach (var r in Engine.RootObjects) if (r.name.StartsWith("ControlColl")) Console.WriteLine("clone " + r.name + " " + r.transform.childCount);
            Engine.Run(0.1f);
            Input.mousePosition = Screen(at + new Vector3(3, 2, 0));
            Engine.Run(0.1f);
            Console.WriteLine("moved " + apple.Position.ToVector3());
            Mouse(0, false);
            Engine.Run(0.1f);
            Console.WriteLine("ops " + ModelControl.Controling);
            Do("click Canvas/OperationRecord/Button_Back");
            Console.WriteLine("back1 " + apple.Position.ToVector3());
            Do("click Canvas/OperationRecord/Button_Back");
            Console.WriteLine("back2 " + apple.Position.ToVector3());
            Do("click Canvas/OperationRecord/Button_Fword");
            Console.WriteLine("fw " + apple.Position.ToVector3());
            Do("show");
        }
    }
}
