/*
 * Describes one task by an int Sn, an int Count and a TaskStatus, and converts them to and from
 * protobuf bytes. Each field is written only when non-zero, and the status is compared by its
 * numeric value. On parse, the status number is cast straight into the enum. Fields missing from
 * the input keep their current values, including the NotComplete status the field starts with.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 任务数据
  /// </summary>
  public sealed class TaskVO : pb::IMessage {
    /// <summary>
    /// Shared parser; the lambda gives each parse a new instance, with status_ set to NotComplete.
    /// </summary>
    private static readonly pb::MessageParser<TaskVO> _parser = new pb::MessageParser<TaskVO>(() => new TaskVO());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TaskVO> Parser { get { return _parser; } }

    public const int SnFieldNumber = 1;
    private int sn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sn {
      get { return sn_; }
      set {
        sn_ = value;
      }
    }

    public const int CountFieldNumber = 2;
    private int count_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    public const int StatusFieldNumber = 3;
    /// <summary>
    /// A new instance starts as NotComplete, and that value stays whenever input carries no tag 24.
    /// </summary>
    private global::Proto.HotFix.TaskStatus status_ = global::Proto.HotFix.TaskStatus.NotComplete;
    /// <summary>
    /// 当前进度
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.TaskStatus Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Sn != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Sn);
      }
      if (Count != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Count);
      }
      // Compares the enum's numeric value with 0, so whichever status has number 0 is never
      // written.
      if (Status != 0) {
        output.WriteRawTag(24);
        // Tag 24 is field 3 as a varint; the enum is sent as its int value.
        output.WriteEnum((int) Status);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Sn != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      if (Status != 0) {
        // Example with Sn 3, Count 10 and a status numbered 2: 2 + 2 + 2 = 6 bytes.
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
            Sn = input.ReadInt32();
            break;
          }
          case 16: {
            Count = input.ReadInt32();
            break;
          }
          case 24: {
            // The cast does not check the number, so a value with no named status is still stored
            // in Status.
            Status = (global::Proto.HotFix.TaskStatus) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
