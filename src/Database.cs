/*
 * Loads the enemy and skill CSV text assets in Awake into rows keyed by id, then builds Parameter
 * and SkillEntity objects from those rows on request through the static _instance.
 */
using UnityEngine;
using System.Collections.Generic;
using Status;

public class Database : MonoBehaviour {
    public static Database _instance;

    Dictionary<int, string> parameter = new Dictionary<int, string>();
    Dictionary<int, string> skill = new Dictionary<int, string>();

    /// <summary>
    /// Awake must already have run; an unknown id throws KeyNotFoundException from the dictionary.
    /// </summary>
    public static Parameter CreateParameter(int i)
    {
        return new Parameter(_instance.parameter[i]);
    }

    public static Status.SkillEntity CreateSkill(int i)
    {
        return new Status.SkillEntity(_instance.skill[i]);
    }

	void Awake () {
        _instance = this;

        List<string> list = new List<string>(Resources.Load<TextAsset>("CSV/enemy").text.Split('\n'));
        // Drops the first line as the header row.
        list.RemoveAt(0);

        foreach (string f in list) {
            // A line that is exactly "end" stops the read.
            if (f == "end") { break; }
            string[] s = f.Split(',');
            // Column 0 is the id; a repeated id overwrites the earlier row, and the whole line is
            // kept for the constructor to parse.
            parameter[int.Parse(s[0])] = f;
        }

        list = new List<string>(Resources.Load<TextAsset>("CSV/skill").text.Split('\n'));
        list.RemoveAt(0);

        foreach (string f in list) {
            if (f == "end") { break; }
            string[] s = f.Split(',');
            skill[int.Parse(s[0])] = f;
        }
	}
}
