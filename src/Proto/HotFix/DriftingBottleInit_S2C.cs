/*
 * Holds three scalars, Id, CreateTime and Sn, as protobuf fields 1, 2 and 3, and is nested inside
 * other messages as a length-delimited entry. WriteTo skips each field at zero, CalculateSize sums
 * exactly the same bytes, and MergeFrom overwrites each field it finds.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>漂流瓶</summary>
  public sealed class DriftingBottleVO : pb::IMessage
  {
    private static readonly pb::MessageParser<DriftingBottleVO> _parser = new pb::MessageParser<DriftingBottleVO>(() => new DriftingBottleVO());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DriftingBottleVO> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int CreateTimeFieldNumber = 2;
    /// <summary>
    /// A 64-bit value, so it uses ComputeInt64Size and WriteInt64 rather than the int32 variants.
    /// </summary>
    private long createTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long CreateTime {
      get { return createTime_; }
      set {
        createTime_ = value;
      }
    }

    public const int SnFieldNumber = 3;
    private int sn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sn {
      get { return sn_; }
      set {
        sn_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      // Compared against 0L, so a zero value is omitted like the other fields.
      if (CreateTime != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(CreateTime);
      }
      if (Sn != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Sn);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (CreateTime != 0L) {
        // Tag byte plus an int64 varint. For example, 1,000,000 lies between 2^14 and 2^21, so it
        // fits in 3 varint bytes for 4 in total; a negative value takes 10.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(CreateTime);
      }
      if (Sn != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
      }
      // Enclosing messages that use WriteMessage or ComputeMessageSize take this value as the
      // length prefix ahead of the body. A mismatch with WriteTo would therefore break the framing
      // of the message that contains this one.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and not kept.
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            CreateTime = input.ReadInt64();
            break;
          }
          case 24: {
            Sn = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
