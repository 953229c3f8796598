/*
 * Interprets a text script loaded from Resources under Event/. Setup expands #include lines,
 * collects #define macros, indexes labels and starts the EventParse coroutine. EventParse runs one
 * line at a time: it strips comments, marks labels as read, substitutes macros, %key% values and
 * $n call arguments, then dispatches on the first word. Variables are strings in GameState keys,
 * and test commands write their result to key _. Nested scripts run as separate instances while
 * the caller polls their Factive flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

// シナリオの解析

public class ScenarioEntity : BuMonoBehaviour
{
	UIController		ui;
	GameState			gs;
	List<string>		ev;
	Dictionary<string,int> label;
	List<int>			labelLine;
	Dictionary<string,string> macro;
	Stack<CallData>		callStack;
	List<string>		callArgs;
	int actionCount;

	Regex labelReg = new Regex ("^\\*+(\\w+).*$");
	Regex commentReg = new Regex ("\\s*#.*$");
	Regex callargsReg = new Regex ("\\$(\\d+)");
	Regex stringvarReg = new Regex("%(\\w+)%");
	
	string eventName = string.Empty;

	public bool Factive = false;

	public static ScenarioEntity Create(string fn){
		// AddComponent runs Awake first, which sets gs and ui before Setup uses them.
		ScenarioEntity m = new GameObject ("eventInterpreter").AddComponent<ScenarioEntity> ();
		m.Setup (fn);
		return m;
	}

	string LoadEvent(string fn){
		return Resources.Load<TextAsset> (fn).text;
	}

	public void Setup(string fn){
		eventName = fn;
		gs.SetKey ("__" + eventName + "__eventname__", eventName);
		
		Factive = true;
		actionCount = 0;
		List<string> tmp = new List<string> (LoadEvent ("Event/" + fn).Split ('\n'));
		ev = new List<string> ();
		foreach (string t in tmp) {
			string[] at = t.Split (' ');
			// Expands only one level: #include lines inside an included file are kept as ordinary
			// lines.
			if(at[0] == "#include") {
				ev.AddRange(new List<string>(LoadEvent("Event/" + at[1]).Split('\n')));
			}else {
				ev.Add(t);
			}
		}

		macro = new Dictionary<string, string> ();
		foreach (string t in ev) {
			string[] at = t.Split (' ');
			if( at[0] == "#define" ) {
				// Takes the rest of the line, rejoined with single spaces, and a later #define of
				// the same name wins. The #define lines stay in ev, and at run time the comment
				// pattern strips them to empty lines.
				macro[at[1]] = string.Join(" ", at, 2, at.Length-2);
			}
		}

		label = new Dictionary<string, int> ();
		labelLine = new List<int> ();
		for (int i=0; i<ev.Count; i++) {
			Match m = labelReg.Match (ev [i]);
			if( m.Success ){
				// A repeated label keeps its last index; labelLine is built in ascending order,
				// which Label2Line relies on.
				label[m.Groups[1].Value] = i;
				labelLine.Add(i);
				// Labels after *end are not indexed, so a jump to one of them reports a missing
				// label.
				if( m.Groups[1].Value == "end" ) break;
			}
		}
		callStack = new Stack<CallData> ();
		callStack.Push (new CallData (ev.Count));
		callArgs = new List<string> ();
		StartCoroutine ("EventParse");
	}

	/// <summary>
	/// Turns a label into a line index; "_next_" is the first label at or after line (none ends the
	/// script), "_back_" the last label before it, "_pass_" stays put.
	/// </summary>
	int Label2Line(string l, int line){
		if (l == "_next_") {
			foreach (int h in labelLine){
				if(h >= line){
					return h;
				}
			}
			return ev.Count;
		}else if (l == "_back_") {
			int before = labelLine[0];
			foreach (int h in labelLine){
				if(h >= line){
					return before;
				}
				before = h;
			}
			return before;
		}else if (l == "_pass_") {
			return line;
		}else{
			if( ! label.ContainsKey(l) ){
				Debug.LogError("ScenarioEntity.Label2Line:該当するラベルがありません！ " + eventName + ":" + line + ":" + l);
				// Returning ev.Count ends the script.
				return ev.Count;
			}
		}
		
		return label [l];
	}

	public void ActionTerminate(){
		actionCount--;
	}

	GameObject GetTargetObject(string name){
		GameObject o;
		if (name == "self") {
			// Looks up the object named after the script, with '/' turned into '_'.
			o = gs.root.FindR (eventName.Replace ('/', '_')).gameObject;
		} else {
			o = gs.root.FindR (name).gameObject;
		}
		return o;
	}

	int VarOrInt(string s){
		int d;
		// Tries a literal number first, then the GameState value under that key; anything
		// unparsable counts as 0, so "hp" holding "12" gives 12.
		if( ! int.TryParse(s, out d) ){
			if( ! int.TryParse(gs.GetKey(s), out d) ){
				d = 0;
			}
		}
		return d;
	}

	bool VarOrBool(string s){
		return gs.GetKeyAsBool(s) || s.ToLower()[0] == 't';
	}

	IEnumerator EventParse(){
		int line = 0;
		while (line < ev.Count) {
			// Checked before every line: a pending menu request runs the menu script to completion
			// before this one continues.
			if(GameState.isMenuCalled){
				GameState.isMenuCalled = false;
				ScenarioEntity ei = ScenarioCreator.instance.Setup("menu");
				while( ei.Factive ){
					yield return Sleep2(0f);
				}
			}

			// line now points past this command, which makes it the return point for @call and the
			// base for _next_ and _back_.
			string t = ev [line++];
			t = commentReg.Replace( t, string.Empty);
			if (t.Length == 0) continue;
			
			if (t[0] == '*'){
				Match m = labelReg.Match (t);
				if (m.Success) {
					// Records the label as read in GameState under a name unique to this script.
					string label = "__read__" + eventName + "__" + m.Groups[1].Value;
					gs.SetupReaded(label);
				}
				continue;
			}

			// Substitutes macros first, then %key%, then $n, so a macro can expand into either
			// later form; all replacement is plain text.
			foreach(var i in macro){
				t = t.Replace(i.Key, i.Value);
			}

			foreach(Match m in stringvarReg.Matches(t)){
				string s = gs.GetKey(m.Groups[1].Value);
				t = t.Replace(m.Value, s);
			}

			foreach(Match m in callargsReg.Matches(t)){
				int i = int.Parse(m.Groups[1].Value);
				// A $n with no matching argument is left as written.
				if(callArgs.Count > i){
					t = t.Replace(m.Value, callArgs[i]);
				}
			}
			
			string[] args = t.Split (new char[]{' '}, System.StringSplitOptions.RemoveEmptyEntries);
			if (args.Length == 0)
				continue;
			switch (args [0].ToLower ()) {
			case "@wait":
				{
					// Skip mode shortens every wait to 0.001 s.
					float dt = GameState.isSkip? 0.001f : float.Parse(args[1]);
					yield return Sleep2 (dt);
					break;
				}
			case "@load":
				{
					// Lets one frame pass before starting the child; this script then polls until
					// the child ends.
					yield return Sleep2 (0);
					ScenarioEntity ei = ScenarioCreator.instance.Setup (args [1]);
					while (ei.Factive) {
						yield return Sleep2 (0f);
					}
					break;
				}
			case "@scene":
				{
					UnityEngine.SceneManagement.SceneManager.LoadScene(args[1]);
					break;
				}
			case "@move":
				{
					if(args.Length == 1) break;
					GameObject dest = GetTargetObject(args[1]);
					GameObject player = GetTargetObject("player");
					player.SendMessage("PositionSetup", dest.transform);
					break;
				}
			case "@ld":
				{
					gs.SetKey(args[1], args[2]);
					break;
				}
			// Results are stored as decimal strings, so with hp "7", @add hp 3 stores "10". @add
			// resolves both operands through VarOrInt, but @sub, @mul and @div need a literal
			// integer second operand, and @div by 0 throws.
			case "@add": gs.SetKey(args[1], (VarOrInt(args[1]) + VarOrInt(args[2])).ToString()); break;
			case "@sub": gs.SetKey(args[1], (VarOrInt(args[1]) - int.Parse(args[2])).ToString()); break;
			case "@mul": gs.SetKey(args[1], (VarOrInt(args[1]) * int.Parse(args[2])).ToString()); break;
			case "@div": gs.SetKey(args[1], (VarOrInt(args[1]) / int.Parse(args[2])).ToString()); break;
			case "@clamp": {
				int i = Mathf.Clamp(VarOrInt(args[1]), VarOrInt(args[2]), VarOrInt(args[3]));
				gs.SetKey(args[1], i.ToString()); 
				break;}
			// Unity's integer Random.Range excludes the maximum, so @rnd 1 7 yields 1 to 6.
			case "@rnd": gs.SetKey("_", Random.Range(VarOrInt(args[1]), VarOrInt(args[2])).ToString()); break;
			case "@rndlist": gs.SetKey("_", args[Random.Range(1, args.Length)]); break;
			case "@and": {
				bool b = true;
				// Judges comma-separated items by first letter: t or T is true, so "t,true,f"
				// gives false.
				foreach(string s in args[1].Split(',')){
					b &= s.ToLower()[0] == 't';
				}
				Debug.Log(b.ToString());
				gs.SetKey("_", b ? "true" : "false");
				break;}
			case "@not": gs.SetKey("_", args[1].ToLower()[0]== 't' ? "false" : "true"); break;
			case "@cmp": gs.SetKey("_", args[1] == args[2] ? "true" : "false"); break;
			case "@cp": {
				int i = VarOrInt(args[1]);
				int j = VarOrInt(args[2]);
				if( i == j ){
					gs.SetKey("_", "eq");
				}else if( i > j ){
					gs.SetKey("_", "bg");
				}else if( i < j ){
					gs.SetKey("_", "lt");
				}
				break;}
			case "@jp":
				{
					// With a condition list, every item must start with t for the jump; otherwise
					// execution falls through.
					if( args.Length >= 3 ){
						bool ok=true;
						foreach(string s in args[1].Split(',')){
							ok &= s.ToLower()[0] == 't';
						}
						if(ok)	line = Label2Line(args[2], line);
					}else{
						line = Label2Line(args[1], line);
					}
					break;
				}
			case "@call":
				{
					// More than 100 entries on the stack ends this script instead of pushing.
					if(callStack.Count > 100){
						Debug.LogError("ScenarioEntity:call stack overflow!");
						line = ev.Count;
						break;
					}
					// Pushed before callArgs is cleared; with no extra words, the callee inherits
					// the caller's arguments.
					callStack.Push(new CallData(line, callArgs));	// 待避
					if(args.Length >= 3){
						callArgs.Clear();
						for(int i=2; i<args.Length; i++){
							callArgs.Add( args[i] );
						}
					}
					line = Label2Line(args[1], line);
					break;
				}
			case "@ret":
				{
					if( args.Length >= 2 ){
						// The optional return value goes to key __ret__, not to _.
						gs.SetKey("__ret__", args[1]);
					}
					CallData cd = callStack.Pop();
					line = cd.line;
					callArgs = cd.args;
					break;
				}
			case "@target":
				{
					GameObject target = GetTargetObject(args[2]);
					switch (args [1].ToLower ()) {
					case "destroy": Destroy (target); break;
					case "active": target.SetActive (args [3].ToLower() == "t"); break;
					case "send":
						if(args.Length == 4) target.SendMessage (args [3], SendMessageOptions.DontRequireReceiver); 
						else target.SendMessage (args [3], args [4], SendMessageOptions.DontRequireReceiver); 
						break;
					}
					break;
				}
			case "@action":
				{
					ScenarioAction sa = GetTargetObject(args[1]).GetComponent<ScenarioAction>();
					// Each action reports completion through ActionTerminate, and @actionwait
					// blocks until every started action has done so.
					sa.ScenarioActionSetup( args[2], ActionTerminate);
					actionCount++;
					break;
				}
			case "@actionwait":
				{
					while( actionCount > 0 ){
						yield return Sleep2( 0.0f );
					}
					break;
				}
			case "@fade":
				{
					if (args.Length == 3) {
						Dissolve.dissolveTime = float.Parse (args [2]);
					} else {
						Dissolve.dissolveTime = 1f;
					}

					switch (args [1].ToLower()){
						case "in": ui.dissolve.FadeIn(Dissolve.dissolveTime); break;
						case "out": ui.dissolve.FadeOut(Dissolve.dissolveTime); break;
					}
					
					while( ui.dissolve.isFocus ){
						yield return Sleep2( 0 );
					}
					break;
				}
			case "@frame":
				{
					switch( args[1].ToLower() ){
						case "picture": ui.Picture(args[2]); break;
						case "message": ui.Message(args[2]); break;
						case "select": ui.Select(args[2]); break;
					}
					break;
				}
			case "@pic":
				{
					string info;
					info = args[1].ToLower();
					switch( info ){
					case "show":
						if(args.Length==4){
							// The fade time defaults to 0.1 s; hide takes a layer and an optional
							// time in the same way.
							ui.picture.LayerLoad( args[2], int.Parse(args[3]), 0.1f );
						}else{
							ui.picture.LayerLoad( args[2], int.Parse(args[3]), float.Parse(args[4]) );
						}
						break;
					case "hide":
						if(args.Length==3){
							ui.picture.LayerClear(int.Parse(args[2]), 0.1f);
						}else{
							ui.picture.LayerClear(int.Parse(args[2]), float.Parse(args[3]));
						}
						break;
					case "wait":
						while( ui.picture.isFocus ){
							yield return Sleep2( 0 );
						}
						break;
					}
					break;
				}
			case "@mes":
				{
					string info;
					info = args[1].ToLower();
					switch( info ){
					case "show": ui.message.Show(); break;
					case "hide": ui.message.Hide(); break;
					case "clear": ui.message.Clear(); break;
					case "click": ui.message.isClickable = (args[2].ToLower() == "t"); break;
					case "wait": ui.message.isWaitable = (args[2].ToLower() == "t"); break;
					case "skippable": GameState.isDisableSkippableReaded = (args[2].ToLower() != "t"); break;
					}
					break;
				}
			case "@sel":
				{
					GameState.isSkippableReaded = false;
					List<string> selItem = new List<string> ();
					List<string> selLabel = new List<string> ();
					// Each item is text:label:hidden:flag. Items whose third field starts with t
					// are left out, and a t in the fourth field prefixes | to the text, so
					// "Go:a:f:f,Rest:b:t:f" shows only Go.
					string[] tmp = args[1].Split(',');
					for(int i=0; i<tmp.Length; i++){
						string[] info = tmp[i].Split (':');
						if(info[2].ToLower()[0] == 't') continue;
						selItem.Add( ((info[3].ToLower()[0] == 't') ? "|" : string.Empty) + info[0] );
						selLabel.Add( info[1] );
					}
					ui.select.Setup( selItem.ToArray(), int.Parse(args[2]), int.Parse(args[3]),  args[4].ToLower()[0] == 't');
					while( ui.select.isFocus ){
						yield return Sleep2( 0 );
					}
					// A negative index means nothing was chosen, and execution continues with the
					// next line.
					if( ui.select.selectedIndex >= 0 ){
						line = Label2Line(selLabel[ui.select.selectedIndex], line);
					}
					ui.select.Terminate();
					yield return Sleep2(0.1f);
					break;
				}
			case "@bgm":
				{
					switch( args[1].ToLower() ){
					case "play": SoundManager.Play( args[2] ); break;
					case "stop": SoundManager.Stop(); break;
					case "fadeout":
						float dt = GameState.isSkip? 0.01f : float.Parse( args[2] );
						SoundManager.Stop(dt);
						break;
					}
					break;
				}
			case "@se":
				{
					SoundManager.Se(args[1]);
					break;
				}
			case "@jingle":
				{
					SoundManager.Jingle(args[1]);
					break;
				}
			case "@debug":
				{
					Debug.Log( "[Scenario.debug:" + eventName + "]" + args[1] );
					break;
				}
			case "@quit":
				{
					Application.Quit();
					break;
				}
			case "@init":
				{
					GameState.Instance.Initialize();
					break;
				}
			case "@2d6d":
				{
					// Stores t when two dice plus the modifier in args[2] reach at most the target
					// in args[1]: rolls 3 and 4 plus 1 against 9 give t.
					if( Random.Range(1, 7) + Random.Range(1, 7) + VarOrInt(args[2]) <= VarOrInt(args[1]) ){
						gs.SetKey("_", "t");
					}else{
						gs.SetKey("_", "f");
					}
					break;
				}
			case "@2d6":
				{
					int a = Random.Range(1, 7) + Random.Range(1, 7);
					gs.SetKey ("_", a.ToString ());
					break;
				}
			case "@dice":
				{
					switch (args [1].ToLower()){
						case "setup": ui.dice.Setup(); break;
						case "roll": ui.dice.Roll( VarOrInt(args[2]), VarOrInt(args[3])); break;
						case "hide": ui.dice.Hide(); break;
					}
					break;
				}
			case "@dungeon":
				{
					// Two dice, 1 to 6 each; on total at or above the target it jumps.
					if( Random.Range(1, 7) + Random.Range(1, 7) + VarOrInt(args[2]) >= VarOrInt(args[1]) ){
						line = Label2Line(args[3], line);
					}
					break;
				}
			case "@file":
				{
					switch (args [1].ToLower()){
						case "load": gs.Load(); yield return Sleep2(0); break;
						case "save": gs.Save(); yield return Sleep2(0); break;
						case "exists": 
						if(gs.Exists()){
							 gs.SetKey("_", "true"); 
						}else{
							gs.SetKey("_", "false");
						}
						break;
					}
					break;
				}
			case "@luck":
				{
					// Marks each threshold not reached: luck 2 stores t in _luck_3 and f in
					// _luck_2 and _luck_1.
					int luck = VarOrInt("luck");
					gs.SetKey("_luck_3", (luck>=3)? "f" : "t" );
					gs.SetKey("_luck_2", (luck>=2)? "f" : "t" );
					gs.SetKey("_luck_1", (luck>=1)? "f" : "t" );
					break;
				}
			default:
				// Any other line is message text, with substitutions applied; the script waits
				// until the message window drops focus.
				ui.message.Setup (t);
				while( ui.message.isFocus ){
					yield return Sleep2( 0 );
				}
				break;
			}
		}
		
		// Factive turns false only after this wait, which lets polling callers resume; the object
		// lingers another 0.1 s.
		yield return Sleep(0);
		Debug.Log ("EventInterpreter:terminate:" + eventName);
		Factive = false;
		ScenarioCreator.instance.DeleteEvent();
		Destroy (gameObject, 0.1f);
	}

	void Awake(){
		Factive = false;
		gs = GameState.Instance;
		ui = GameObject.Find("uiController").GetComponent<UIController>();
	}

	class CallData
	{
		public int line;
		public List<string> args;
		public CallData(int _l, List<string> _a){
			line = _l;
			// Copies the list so that later Clear and Add calls on callArgs don't reach the saved
			// frame.
			args = new List<string>(_a);
		}
		public CallData(int _l){
			line = _l;
			args = new List<string>();
		}
	}
}
