/*
 * Battle-side state of one combatant. Actor combines stats built from its database row with a
 * skill list and a Battler that holds the chosen command and speed. BattleCommand stores the
 * command kind and a target index into the opposing Party's list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Status
{
    public class Actor
    {
        public Parameter parameter;
        public Item item;
        public Skill skill;
        public Battler battler;
        public HashSet<ActorState> state;

        public Actor(int i)
        {
            // Reads Database at construction, so Database.Awake must already have run.
            parameter = Database.CreateParameter(i);
            skill = new Skill();
            battler = new Battler();
            state = new HashSet<ActorState>();
        }

        public string Name() {
            return parameter.name;
        }

        public string[] CommandFromSkill()
        {
            return skill.SkillNameList();
        }

        public void Logger()
        {
            Debug.Log("name:" + Name() + "  command:" + battler.battleCommand.commandType + "  target:" + battler.battleCommand.commandTarget);
        }
    }

    public class Battler
    {
        /// <summary>
        /// Each battler starts as attack on index 0, so an actor that never chooses still attacks
        /// the first member of the other side.
        /// </summary>
        public BattleCommand battleCommand = new BattleCommand(BattleCommandType.attack, 0);
        public List<int> state = new List<int>();
        /// <summary>
        /// Every actor shares this default of 1, so turn order among them rests on how the sort
        /// handles ties.
        /// </summary>
        public int speed = 1;

        public Battler() { }

        public void SetCommand(BattleCommandType c)
        {
            battleCommand.commandType = c;
        }

        public void SetTarget(int t)
        {
            // Stored without a range check; the caller uses it directly as an index into Party.
            battleCommand.commandTarget = t;
        }
    }

    public class BattleCommand
    {
        public BattleCommandType commandType;
		
		// PARTYのインデックスを指す
        public int commandTarget;

        public BattleCommand(BattleCommandType c, int t)
        {
            commandType = c;
            commandTarget = t;
        }
    }

}
