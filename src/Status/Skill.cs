/*
 * Skill data and its battle view. SkillEntity parses one CSV row, and Skill holds an actor's
 * skills fetched from Database by id. BattleSkillEntity pairs a skill with the actor who owns it,
 * so usability checks and menu labels can use that actor's MP and name.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace Status
{
    // 戦闘中の使用アクター・使用可能アクターの管理
    public class BattleSkillEntity
    {
        public Actor actor;
        public SkillEntity skill;

        public BattleSkillEntity(Actor a, SkillEntity s)
        {
            actor = a;
            skill = s;
        }

        public bool Useable()
        {
            // Checks the owning actor's current MP against this skill's cost.
            return skill.CanUse(actor.parameter.mp);
        }

        public string Label()
        {
            string s = skill.name;
            // Skill names are padded to 12 characters and actor names to 10.
            s = s.PadRight(12);
            string a = actor.Name();
            Debug.Log(a.Length);
            a =a.PadRight(10);
            // {2,2:G} right-aligns the MP cost in two characters, e.g. 5 becomes " 5", so the
            // labels line up after the padded names.
            return string.Format("{0}{1} (MP{2,2:G})", s,a, skill.mp);
        }
    }

    public class SkillEntity
    {
        public string name;
        public int id;
        public int mp;
        public int wait;
        public int addWait;
        public int type;
        public int dmg;

        public SkillUsableField skillUsableField;
        public TargetType targetType;
        public Dictionary<ActorState, int> addState;

        public SkillEntity(string p)
        {
            string[] s = p.Split(',');
            id = int.Parse(s[0]);
            name = s[1];
            mp = int.Parse(s[2]);
            addWait = int.Parse(s[3]);
            // wait always starts at 0; the columns are read in the order id, name, mp, addWait,
            // type, dmg.
            wait = 0;
            type = int.Parse(s[4]);
            dmg = int.Parse(s[5]);
        }

        public bool CanUse(int _mp)
        {
            // Needs enough MP and no pending wait: MP 10 against cost 8 with wait 0 gives true,
            // and wait 1 gives false.
            return (_mp >= mp && !(wait > 0));
        }
    }

    public class Skill
    {
        public List<SkillEntity> skill = new List<SkillEntity>();

        public Skill()
        {
            skill.Clear();
        }

        public void Add(int i)
        {
            // Each Add builds a new SkillEntity, so actors with the same skill id never share wait
            // state.
            skill.Add(Database.CreateSkill(i));
        }

        public string[] SkillNameList()
        {
            return skill.Select(a => a.name).ToArray();
        }
    }


}
