/*
 * Carries a single int Sn and converts it to and from protobuf bytes. An Sn of zero is not
 * written, so a zero value and a missing one parse back the same.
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
  public sealed class TaskDailyGetReward_C2S : pb::IMessage {
    /// <summary>
    /// Shared parser; each parse starts from a new instance made by the lambda.
    /// </summary>
    private static readonly pb::MessageParser<TaskDailyGetReward_C2S> _parser = new pb::MessageParser<TaskDailyGetReward_C2S>(() => new TaskDailyGetReward_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TaskDailyGetReward_C2S> Parser { get { return _parser; } }

    public const int SnFieldNumber = 1;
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
      if (Sn != 0) {
        // Tag 8 is field 1 with varint wire type.
        output.WriteRawTag(8);
        output.WriteInt32(Sn);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Sn != 0) {
        // Sn 12 gives 1 + 1 = 2 bytes, Sn 500 gives 1 + 2 = 3, and a negative Sn costs 1 + 10 =
        // 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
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
            // If tag 8 appears more than once, the last value read wins.
            Sn = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
