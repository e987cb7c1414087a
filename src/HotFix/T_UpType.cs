/*
 * Three upgrade kinds, two for skills and one for heroes, valued 0 to 2.
 */
namespace HotFix
{
	public enum T_UpType
	{
	   SkillShengJi,
	   SkillTuPo,
	   HeroShengJi
	}
}
