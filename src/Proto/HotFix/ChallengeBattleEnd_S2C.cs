/*
 * Server reply ending a challenge battle: the challenge id, a victory flag, the rewards earned and
 * a T_State status. Zero, false and empty fields are left out of the output. Rewards go out as one
 * length-delimited record per item, and reading appends to the list, so merging twice keeps both
 * sets. An unset status of 0 sends nothing, and a reply missing it reads back as 0.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>挑战战斗-结算结果推送</summary>
  public sealed class ChallengeBattleEnd_S2C : pb::IMessage
  {
    private static readonly pb::MessageParser<ChallengeBattleEnd_S2C> _parser = new pb::MessageParser<ChallengeBattleEnd_S2C>(() => new ChallengeBattleEnd_S2C());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChallengeBattleEnd_S2C> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int VictoryFieldNumber = 2;
    private bool victory_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Victory {
      get { return victory_; }
      set {
        victory_ = value;
      }
    }

    public const int RewardFieldNumber = 3;
    /// <summary>
    /// Tag 26 is field 3 with wire type 2; each reward is its own record with this tag.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.RewardVO> _repeated_reward_codec
        = pb::FieldCodec.ForMessage(26, global::Proto.HotFix.RewardVO.Parser);
    /// <summary>
    /// Read-only and never null, so callers fill the list in place rather than assign it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.RewardVO> reward_ = new pbc::RepeatedField<global::Proto.HotFix.RewardVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.RewardVO> Reward {
      get { return reward_; }
    }

    public const int StatusFieldNumber = 4;
    private global::T_State status_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::T_State Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Victory != false) {
        output.WriteRawTag(16);
        output.WriteBool(Victory);
      }
      // An empty list writes no bytes, so no check is needed as for the single fields.
      reward_.WriteTo(output, _repeated_reward_codec);
      if (Status != 0) {
        output.WriteRawTag(32);
        // The enum is written as its int value.
        output.WriteEnum((int) Status);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Victory != false) {
        size += 1 + 1;
      }
      size += reward_.CalculateSize(_repeated_reward_codec);
      if (Status != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            Victory = input.ReadBool();
            break;
          }
          case 26: {
            // Each tag-26 record adds one RewardVO to the end; nothing clears the list first.
            reward_.AddEntriesFrom(input, _repeated_reward_codec);
            break;
          }
          case 32: {
            // Any int read is cast to T_State, including values that name no member.
            Status = (global::T_State) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
