/*
 * Two places a skill can be marked usable: map or battle.
 */
namespace Status {
public enum SkillUsableField {
	map,
	battle,
}
}
