/*
 * Wraps one optional TaskVO and converts it to and from protobuf bytes. A null task means the
 * field is absent and nothing is written. On parse, the nested task is created on first need and
 * later data is merged into it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 领取每日任务奖励
  /// </summary>
  public sealed class TaskDailyGetReward_S2C : pb::IMessage {
    private static readonly pb::MessageParser<TaskDailyGetReward_S2C> _parser = new pb::MessageParser<TaskDailyGetReward_S2C>(() => new TaskDailyGetReward_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TaskDailyGetReward_S2C> Parser { get { return _parser; } }

    public const int VoFieldNumber = 1;
    private global::Proto.HotFix.TaskVO vo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.TaskVO Vo {
      get { return vo_; }
      set {
        vo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A null vo_ is left out, but a non-null TaskVO with all-zero fields is still sent as tag 10
      // plus a zero length, two bytes in all.
      if (vo_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Vo);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (vo_ != null) {
        // ComputeMessageSize counts the nested task's bytes plus the varint that prefixes them as
        // its length.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Vo);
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
            // An existing object is reused, so new bytes merge into whatever TaskVO was already
            // assigned, including one shared with other code.
            if (vo_ == null) {
              vo_ = new global::Proto.HotFix.TaskVO();
            }
            input.ReadMessage(vo_);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
