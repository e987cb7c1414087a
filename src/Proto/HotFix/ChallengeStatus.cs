/*
 * Challenge progress stored by number: 0 not complete, 1 complete, 2 reward taken.
 */
namespace Proto.HotFix
{
	public enum ChallengeStatus
	{
       NotComplete=0,
	   HadComplete=1,
	   HadReward=2
	}
}
