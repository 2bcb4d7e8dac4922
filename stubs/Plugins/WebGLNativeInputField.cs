// Stand-in for the WebGL native input-field plug-in's WebGLNativeInputField: on WebGL it edits through the
// browser's own prompt; here it is the plain UnityEngine.UI.InputField it derives from (text, onEndEdit).
public class WebGLNativeInputField : UnityEngine.UI.InputField
{
}
