/*
 * Checks the battle scene in two ways: one round driven by timed key presses and read back from
 * the captured log, then direct checks on Status for skill MP, skill labels and removing party
 * members.
 */
using UnityEngine;
using Xunit;

public class BattleTests
{
	[Fact]
	public void RoundAttacksTheChosenTargetsAndEnemiesHitTheFirstMember()
	{
		string log = Play.Log(() => {
			Play.Scene("battle", null, () => Scenes.Obj("test", GameObject.Find("sceneRoot").transform).AddComponent<ActorTest>());
			// The test runs 0.6 seconds before each press, giving six presses in order: four
			// Fire1, one Down and a last Fire1. A final 0.5 seconds then runs before the log is
			// read.
			foreach (string k in new[] { "Fire1", "Fire1", "Fire1", "Fire1", "Down", "Fire1" }) {
				Host.Run(0.6f);
				Play.Press(k);
			}
			Host.Run(0.5f);
		});
		Assert.Contains("スライム\nゴブリン\n", log);
		Assert.Contains("attack:ゆうしゃ -> スライム  damage:6  hp:2", log);
		Assert.Contains("attack:まほうつかい -> ゴブリン  damage:2  hp:10", log);
		Assert.Contains("attack:スライム -> ゆうしゃ  damage:1", log);
		Assert.Contains("attack:ゴブリン -> ゆうしゃ  damage:2", log);
		// Only the text after the last attack on ゆうしゃ is searched, so hp:17 must come from the
		// last enemy hit on that member.
		Assert.Contains("hp:17", log.Substring(log.LastIndexOf("-> ゆうしゃ")));
	}

	[Fact]
	public void SkillsNeedTheirMpAndPartiesLoseMembers()
	{
		Play.Scene("battle");
		Status.Actor slime = new Status.Actor(1), mage = new Status.Actor(4);
		slime.skill.Add(2);
		mage.skill.Add(2);
		// The actor built from 1 can't use skill 2, while the one built from 4 can; the label
		// shows that skill's cost as MP 3.
		Assert.False(new Status.BattleSkillEntity(slime, slime.skill.skill[0]).Useable());
		Assert.True(new Status.BattleSkillEntity(mage, mage.skill.skill[0]).Useable());
		Assert.Equal("ファイア        まほうつかい     (MP 3)", new Status.BattleSkillEntity(mage, mage.skill.skill[0]).Label());
		Status.Party party = new Status.Party();
		party.Add(slime);
		party.Add(mage);
		party.Del(slime);
		Assert.Equal(new[] { "まほうつかい" }, party.NameList());
	}
}
