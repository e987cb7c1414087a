/*
 * A request with no fields, so the message itself is the whole signal. It encodes to zero bytes,
 * and parsing consumes and drops every tag it finds.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 领取每日任务宝箱奖励
  /// </summary>
  public sealed class TaskDailyGetBoxReward_C2S : pb::IMessage {
    private static readonly pb::MessageParser<TaskDailyGetBoxReward_C2S> _parser = new pb::MessageParser<TaskDailyGetBoxReward_C2S>(() => new TaskDailyGetBoxReward_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TaskDailyGetBoxReward_C2S> Parser { get { return _parser; } }

    /// <summary>
    /// Writes nothing, matching the zero that CalculateSize returns.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // With no known fields, every tag falls to the default branch and is skipped until ReadTag
      // returns 0 at end of input.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

}

#endregion Designer generated code
