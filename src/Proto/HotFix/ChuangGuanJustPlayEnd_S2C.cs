/*
 * Holds a list of RewardVO messages plus the Victory and FirstPass flags, encoded as protobuf
 * fields 1, 2 and 3. WriteTo emits the rewards first and then whichever flags are true, and
 * CalculateSize mirrors that order and those omissions. MergeFrom appends rewards and overwrites
 * flags as tags arrive. Nothing resets state before merging, so parsing into an existing instance
 * adds to its reward list.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>大关试玩-结算响应</summary>
  public sealed class ChuangGuanJustPlayEnd_S2C : pb::IMessage
  {
    private static readonly pb::MessageParser<ChuangGuanJustPlayEnd_S2C> _parser = new pb::MessageParser<ChuangGuanJustPlayEnd_S2C>(() => new ChuangGuanJustPlayEnd_S2C());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChuangGuanJustPlayEnd_S2C> Parser { get { return _parser; } }

    public const int RewardFieldNumber = 1;
    /// <summary>
    /// Tag 10 means field 1, length-delimited, so each reward becomes its own tag, length and body
    /// entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.RewardVO> _repeated_reward_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.RewardVO.Parser);
    /// <summary>
    /// Never null and not settable; callers add to or clear this list directly.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.RewardVO> reward_ = new pbc::RepeatedField<global::Proto.HotFix.RewardVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.RewardVO> Reward {
      get { return reward_; }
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

    public const int FirstPassFieldNumber = 3;
    private bool firstPass_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool FirstPass {
      get { return firstPass_; }
      set {
        firstPass_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes nothing for an empty list; for three rewards it writes three separate tag-10
      // entries.
      reward_.WriteTo(output, _repeated_reward_codec);
      if (Victory != false) {
        output.WriteRawTag(16);
        output.WriteBool(Victory);
      }
      if (FirstPass != false) {
        output.WriteRawTag(24);
        output.WriteBool(FirstPass);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += reward_.CalculateSize(_repeated_reward_codec);
      if (Victory != false) {
        // A true flag costs two bytes, the tag plus a single varint byte, and false costs none. A
        // message with no rewards and both flags false is therefore zero bytes long.
        size += 1 + 1;
      }
      if (FirstPass != false) {
        size += 1 + 1;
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
          case 10: {
            reward_.AddEntriesFrom(input, _repeated_reward_codec);
            break;
          }
          case 16: {
            // ReadBool treats any nonzero varint as true.
            Victory = input.ReadBool();
            break;
          }
          case 24: {
            FirstPass = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
