/*
 * Holds four int32 values (MainLv, Lv, MaxMainLv, MaxLv), the Victory and FirstPass flags and a
 * list of RewardVO messages, and moves them to and from protobuf wire format. WriteTo emits the
 * fields in field-number order and skips any field left at its default. CalculateSize predicts
 * exactly the byte count WriteTo will produce. MergeFrom reads tags until the input ends,
 * overwriting scalars and appending rewards. Parser builds a fresh instance for each parse, so a
 * parsed message starts from defaults.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>大关挑战胜利/结果推送</summary>
  public sealed class ChuangGuanChallengeEnd_S2C : pb::IMessage
  {
    /// <summary>
    /// The factory gives every parse its own empty instance. Reusing one would carry values over
    /// between messages, since MergeFrom only overwrites fields that are present on the wire.
    /// </summary>
    private static readonly pb::MessageParser<ChuangGuanChallengeEnd_S2C> _parser = new pb::MessageParser<ChuangGuanChallengeEnd_S2C>(() => new ChuangGuanChallengeEnd_S2C());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChuangGuanChallengeEnd_S2C> Parser { get { return _parser; } }

    /// <summary>
    /// Field numbers 1 to 7 form the wire contract. Each tag written below is the field number
    /// shifted left three bits plus the wire type, e.g. 1 &lt;&lt; 3 | 0 = 8 for MainLv.
    /// </summary>
    public const int MainLvFieldNumber = 1;
    private int mainLv_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MainLv {
      get { return mainLv_; }
      set {
        mainLv_ = value;
      }
    }

    public const int LvFieldNumber = 2;
    private int lv_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Lv {
      get { return lv_; }
      set {
        lv_ = value;
      }
    }

    public const int MaxMainLvFieldNumber = 3;
    private int maxMainLv_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxMainLv {
      get { return maxMainLv_; }
      set {
        maxMainLv_ = value;
      }
    }

    public const int MaxLvFieldNumber = 4;
    private int maxLv_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxLv {
      get { return maxLv_; }
      set {
        maxLv_ = value;
      }
    }

    public const int VictoryFieldNumber = 5;
    private bool victory_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Victory {
      get { return victory_; }
      set {
        victory_ = value;
      }
    }

    public const int RewardFieldNumber = 6;
    /// <summary>
    /// Tag 50 is field 6 (6 &lt;&lt; 3 = 48) with wire type 2, length-delimited, so each RewardVO
    /// is written as its own length-prefixed entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.RewardVO> _repeated_reward_codec
        = pb::FieldCodec.ForMessage(50, global::Proto.HotFix.RewardVO.Parser);
    /// <summary>
    /// Readonly and created up front, so Reward is never null and callers fill it in place rather
    /// than assigning a new list.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.RewardVO> reward_ = new pbc::RepeatedField<global::Proto.HotFix.RewardVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.RewardVO> Reward {
      get { return reward_; }
    }

    public const int FirstPassFieldNumber = 7;
    private bool firstPass_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool FirstPass {
      get { return firstPass_; }
      set {
        firstPass_ = value;
      }
    }

    /// <summary>
    /// Zero and false are skipped, so a receiver cannot tell an explicit 0 from an unset field;
    /// both read back as the default.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MainLv != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MainLv);
      }
      if (Lv != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Lv);
      }
      if (MaxMainLv != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(MaxMainLv);
      }
      if (MaxLv != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(MaxLv);
      }
      if (Victory != false) {
        output.WriteRawTag(40);
        output.WriteBool(Victory);
      }
      // An empty list writes nothing. Otherwise one tag-50 entry is written per element, placed
      // between fields 5 and 7 to keep field-number order.
      reward_.WriteTo(output, _repeated_reward_codec);
      if (FirstPass != false) {
        output.WriteRawTag(56);
        output.WriteBool(FirstPass);
      }
    }

    /// <summary>
    /// Must agree byte for byte with WriteTo, because any caller that sizes a buffer or writes a
    /// length prefix from this value relies on WriteTo producing exactly that many bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MainLv != 0) {
        // The leading 1 is the one-byte tag and ComputeInt32Size gives the varint length. For
        // example, MainLv = 300 takes 2 bytes, so the field adds 3, while any negative value takes
        // 10 bytes because int32 varints are sign-extended to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MainLv);
      }
      if (Lv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lv);
      }
      if (MaxMainLv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxMainLv);
      }
      if (MaxLv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxLv);
      }
      if (Victory != false) {
        // One tag byte plus one byte for the bool varint, which is always 1 here since false is
        // skipped.
        size += 1 + 1;
      }
      size += reward_.CalculateSize(_repeated_reward_codec);
      if (FirstPass != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// Merges rather than replaces: scalars present on the wire overwrite current values, absent
    /// ones keep theirs, and Reward entries are appended to whatever the list already holds.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag yields 0 when the input is exhausted, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Tags this class does not define are read past and dropped, so they are lost if this
          // instance is written out again.
          default:
            input.SkipLastField();
            break;
          case 8: {
            MainLv = input.ReadInt32();
            break;
          }
          case 16: {
            Lv = input.ReadInt32();
            break;
          }
          case 24: {
            MaxMainLv = input.ReadInt32();
            break;
          }
          case 32: {
            MaxLv = input.ReadInt32();
            break;
          }
          case 40: {
            Victory = input.ReadBool();
            break;
          }
          // Each tag-50 occurrence adds one RewardVO, so entries accumulate in wire order.
          case 50: {
            reward_.AddEntriesFrom(input, _repeated_reward_codec);
            break;
          }
          case 56: {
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
