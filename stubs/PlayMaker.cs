// Stand-in for PlayMaker: FSM variables by name, each FSM's and the global ones, and the events sent to an FSM.
// The FSM graphs are scene data and are not written; a variable is made at its first use.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker {
	public class FsmVar<T> {
		internal string owner, name;
		T v;
		public T Value {
			get { return v; }
			set {
				if (!Equals(v, value)) Engine.Note(owner, name, value);
				v = value;
			}
		}
	}

	public class FsmInt : FsmVar<int> { }

	public class FsmBool : FsmVar<bool> { }

	public class FsmVariables {
		public static FsmVariables GlobalVariables = new FsmVariables("Globals");
		readonly Dictionary<string, object> variables = new Dictionary<string, object>();
		readonly string owner;

		public FsmVariables(string owner){ this.owner = owner; }

		public FsmInt FindFsmInt(string name){ return Get<FsmInt, int>(name); }
		public FsmBool GetFsmBool(string name){ return Get<FsmBool, bool>(name); }

		V Get<V, T>(string name) where V : FsmVar<T>, new(){
			if (!variables.TryGetValue(name, out object v)) variables[name] = v = new V { owner = owner, name = name };
			return (V)v;
		}
	}
}

public class PlayMakerFSM : MonoBehaviour {
	HutongGames.PlayMaker.FsmVariables variables;
	public readonly List<string> Events = new List<string>();
	public HutongGames.PlayMaker.FsmVariables FsmVariables {
		get { return variables ?? (variables = new HutongGames.PlayMaker.FsmVariables(gameObject.name)); }
	}

	public void SendEvent(string fsmEvent){
		Events.Add(fsmEvent);
		Engine.Note(gameObject.name, "event", fsmEvent);
	}
}
