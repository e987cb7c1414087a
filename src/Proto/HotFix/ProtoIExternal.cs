/*
 * A second id table in which shared names carry different numbers from HotFixCmdEnum. For example,
 * PlayerLogoutC2S is 3 here but 4 there, so values cannot be converted between the two by number.
 */
using ProtoBuf.Meta;
using HotFix;

namespace Proto.HotFix
{
    public enum HotFixEnumProto {
      None = 0,
      ReqPlayerLogin = 103,
	  ResPlayerLogin = 152,
      HotFixMax = 100000,
      PlayerLoginC2S = 1,
	  PlayerLoginS2C = 2,
	  PlayerLogoutC2S = 3,
	  PlayerLogoutS2C = 4,
	  PlayerLoginInitSkillS2C = 5,
	  PlayerLoginInitHeroS2C = 6,
	  PlayerLoginInitItemS2C = 7,
	  PlayerLoginInitChuanguanS2C = 8,
	  PlayerLoginInitFinishS2C = 50,
	  AddItemS2C = 51,
	  SubItemS2C = 52,
	  AddSkillS2C = 53,
	  SubSkillS2C = 54,
    };
}
