/*
 * One challenge entry: id, quality, a list of buff ids, a target id and a T_State status. Single
 * fields at 0 are left out. The buff list is written packed as a single length-delimited record,
 * while reading takes either the packed or the one-value-per-tag form. CalculateSize mirrors
 * WriteTo field by field, so a change to either needs the same change in the other.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>挑战信息</summary>
  public sealed class ChallengeVO : pb::IMessage
  {
    private static readonly pb::MessageParser<ChallengeVO> _parser = new pb::MessageParser<ChallengeVO>(() => new ChallengeVO());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChallengeVO> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int QualityFieldNumber = 2;
    private int quality_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Quality {
      get { return quality_; }
      set {
        quality_ = value;
      }
    }

    public const int BuffIdsFieldNumber = 3;
    /// <summary>
    /// Tag 26 is field 3 with wire type 2, the packed form in which all values share one length
    /// prefix.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_buffIds_codec
        = pb::FieldCodec.ForInt32(26);
    /// <summary>
    /// Read-only and never null; fill it in place.
    /// </summary>
    private readonly pbc::RepeatedField<int> buffIds_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> BuffIds {
      get { return buffIds_; }
    }

    public const int TargetIdFieldNumber = 4;
    private int targetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TargetId {
      get { return targetId_; }
      set {
        targetId_ = value;
      }
    }

    public const int StatusFieldNumber = 5;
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
      if (Quality != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Quality);
      }
      // Buffs [5, 300] go out as tag 26, length 3, then bytes for 5 and for 300; an empty list
      // writes nothing.
      buffIds_.WriteTo(output, _repeated_buffIds_codec);
      if (TargetId != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(TargetId);
      }
      if (Status != 0) {
        output.WriteRawTag(40);
        output.WriteEnum((int) Status);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Quality != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Quality);
      }
      // Covers the tag, the length prefix and every packed value, or 0 when the list is empty.
      size += buffIds_.CalculateSize(_repeated_buffIds_codec);
      if (TargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetId);
      }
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
            Quality = input.ReadInt32();
            break;
          }
          // Tag 26 is the packed record and tag 24 a single varint value; the codec takes both and
          // appends to the list.
          case 26:
          case 24: {
            buffIds_.AddEntriesFrom(input, _repeated_buffIds_codec);
            break;
          }
          case 32: {
            TargetId = input.ReadInt32();
            break;
          }
          case 40: {
            // The int read is cast to T_State as is.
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
