/*
 * Carries an optional TaskVO, a removal flag and a second optional TaskVO, and converts them to
 * and from protobuf bytes. Both nested tasks are length-delimited messages and are omitted when
 * null. The flag is sent only when true. On parse, each nested task is created on first need and
 * then merged into, so reusing an instance can mix old and new task fields. Fields are written in
 * number order, matching the tags that MergeFrom expects.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 领取事件任务
  /// </summary>
  public sealed class TaskMainGetReward_S2C : pb::IMessage {
    /// <summary>
    /// Shared parser; each parse begins from a new instance made by the lambda.
    /// </summary>
    private static readonly pb::MessageParser<TaskMainGetReward_S2C> _parser = new pb::MessageParser<TaskMainGetReward_S2C>(() => new TaskMainGetReward_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TaskMainGetReward_S2C> Parser { get { return _parser; } }

    public const int VoFieldNumber = 1;
    private global::Proto.HotFix.TaskVO vo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.TaskVO Vo {
      get { return vo_; }
      set {
        vo_ = value;
      }
    }

    public const int RemoveFieldNumber = 2;
    private bool remove_;
    /// <summary>
    /// 是否移除
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Remove {
      get { return remove_; }
      set {
        remove_ = value;
      }
    }

    public const int AcceptVOFieldNumber = 3;
    /// <summary>
    /// Field 3, held apart from vo_ and encoded under its own tag, so both tasks can travel in one
    /// message.
    /// </summary>
    private global::Proto.HotFix.TaskVO acceptVO_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.TaskVO AcceptVO {
      get { return acceptVO_; }
      set {
        acceptVO_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (vo_ != null) {
        // Tag 10 is field 1 as length-delimited; null leaves the field out entirely.
        output.WriteRawTag(10);
        output.WriteMessage(Vo);
      }
      if (Remove != false) {
        // Tag 16 is field 2 as a varint, written only for true, so false and absent read back
        // alike.
        output.WriteRawTag(16);
        output.WriteBool(Remove);
      }
      if (acceptVO_ != null) {
        // Tag 26 is field 3 as length-delimited, (3 << 3) | 2.
        output.WriteRawTag(26);
        output.WriteMessage(AcceptVO);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (vo_ != null) {
        // Example with only vo_ set to a task whose encoded size is 4: 1 tag byte + 1 length byte
        // + 4 = 6; a true Remove adds 2 more.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Vo);
      }
      if (Remove != false) {
        size += 1 + 1;
      }
      if (acceptVO_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AcceptVO);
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
            // Reuses an existing task object, so this read merges into any TaskVO already assigned
            // instead of replacing it.
            if (vo_ == null) {
              vo_ = new global::Proto.HotFix.TaskVO();
            }
            input.ReadMessage(vo_);
            break;
          }
          case 16: {
            Remove = input.ReadBool();
            break;
          }
          case 26: {
            // Same create-or-merge rule as field 1, applied to the second task.
            if (acceptVO_ == null) {
              acceptVO_ = new global::Proto.HotFix.TaskVO();
            }
            input.ReadMessage(acceptVO_);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
