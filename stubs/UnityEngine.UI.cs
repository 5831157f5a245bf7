// Stand-in for UnityEngine.UI: the text and input field that the scripts use.
namespace UnityEngine.UI;

public class Text : Component {
	string t;
	public string text { get => t; set => Engine.Set(ref t, value, this, "text"); }
}

public class InputField : Text { }
