/*
 * Ordered list of the actors on one side, indexed by position; that position is what
 * BattleCommand.commandTarget refers to. NameList keeps the same order, so a menu choice maps
 * straight to an index. BattleSkill flattens every member's skills into actor–skill pairs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Status
{
    public class Party
    {
        public List<Actor> actor = new List<Actor>();

        public Party()
        {
        }

        public Actor this[int index]
        {
            get
            {
                return actor[index];
            }
        }

        public void Add(Actor a)
        {
            // Actor does not override Equals, so this is a reference check: the same object cannot
            // join twice, but two actors built from the same id can.
            if (!actor.Contains(a))
            {
                this.actor.Add(a);
            }
        }

        public int Count
        {
            get
            {
                return actor.Count;
            }
        }

        public void Del(Actor a)
        {
            // Removing a member shifts later members down, which changes what any stored
            // commandTarget index points to.
            actor.Remove(a);
        }

        public void Clear()
        {
            actor.Clear();
        }

        public string[] NameList()
        {
            return actor.Select(a => a.Name()).ToArray();
        }

        public List<BattleSkillEntity> BattleSkill()
        {
            List<BattleSkillEntity> l = new List<BattleSkillEntity>();
            foreach (Actor a in actor) {
                // Pairs come out member by member, with each member's skills in the order they
                // were added.
                foreach (SkillEntity s in a.skill.skill) {
                    l.Add(new BattleSkillEntity(a, s));
                }
            }
            return l;
        }

        public void Logger()
        {
             foreach (Actor a in actor)
            {
                a.Logger();
            }
        }

    }
}
