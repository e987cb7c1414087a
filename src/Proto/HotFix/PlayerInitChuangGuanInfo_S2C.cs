/*
 * Carries four int32 values (MainLv, Lv, MaxMainLv and MaxLv, as fields 1 to 4), a repeated int32
 * list ReceiveRewardData (field 5) and a bool FirstPass (field 6) over the protobuf wire format.
 * WriteTo puts the fields out in field-number order, and CalculateSize mirrors it term for term,
 * so a change to one must be matched in the other. MergeFrom accepts the list in both packed and
 * unpacked form.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>初始化闯关信息</summary>
  public sealed class PlayerInitChuangGuanInfo_S2C : pb::IMessage
  {
    private static readonly pb::MessageParser<PlayerInitChuangGuanInfo_S2C> _parser = new pb::MessageParser<PlayerInitChuangGuanInfo_S2C>(() => new PlayerInitChuangGuanInfo_S2C());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerInitChuangGuanInfo_S2C> Parser { get { return _parser; } }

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

    public const int ReceiveRewardDataFieldNumber = 5;
    /// <summary>
    /// The codec uses tag 42, field 5 with wire type 2, so the list is written packed: one tag, one
    /// byte-length, then every value as a varint back to back.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_receiveRewardData_codec
        = pb::FieldCodec.ForInt32(42);
    private readonly pbc::RepeatedField<int> receiveRewardData_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> ReceiveRewardData {
      get { return receiveRewardData_; }
    }

    public const int FirstPassFieldNumber = 6;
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
      // An empty list writes nothing; with values [3, 7] the packed record is tag 42, length 2,
      // then bytes 3 and 7, four bytes in all.
      receiveRewardData_.WriteTo(output, _repeated_receiveRewardData_codec);
      if (FirstPass != false) {
        output.WriteRawTag(48);
        output.WriteBool(FirstPass);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MainLv != 0) {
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
      size += receiveRewardData_.CalculateSize(_repeated_receiveRewardData_codec);
      if (FirstPass != false) {
        // A bool always encodes as a one-byte varint, so a true FirstPass costs exactly the tag
        // byte plus one, with no call to a size helper.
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
          // Tag 42 is the packed form and tag 40 (field 5, wire type 0) is a single unpacked
          // value. Both must be accepted because an encoder may use either, and both append to the
          // list rather than replacing it.
          case 42:
          case 40: {
            receiveRewardData_.AddEntriesFrom(input, _repeated_receiveRewardData_codec);
            break;
          }
          // Tag 48 is field 6 as a varint: 6 << 3 | 0.
          case 48: {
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
