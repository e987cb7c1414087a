/*
 * Carries a list of TaskVO updates and converts it to and from protobuf bytes. One static codec
 * handles writing, sizing and reading, so every element is framed the same way. Parsing appends to
 * any tasks already held rather than replacing them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 更新身份事件任务
  /// </summary>
  public sealed class TaskMainUpdate_S2C : pb::IMessage {
    private static readonly pb::MessageParser<TaskMainUpdate_S2C> _parser = new pb::MessageParser<TaskMainUpdate_S2C>(() => new TaskMainUpdate_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TaskMainUpdate_S2C> Parser { get { return _parser; } }

    public const int VoFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 as length-delimited; each element is parsed with TaskVO.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.TaskVO> _repeated_vo_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.TaskVO.Parser);
    /// <summary>
    /// Readonly and exposed without a setter, so the list object stays fixed while its contents
    /// change.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.TaskVO> vo_ = new pbc::RepeatedField<global::Proto.HotFix.TaskVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.TaskVO> Vo {
      get { return vo_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // One tag and one length prefix per task; an empty list produces no bytes.
      vo_.WriteTo(output, _repeated_vo_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += vo_.CalculateSize(_repeated_vo_codec);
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
            // Each tag-10 entry is decoded as a separate TaskVO and added at the end.
            vo_.AddEntriesFrom(input, _repeated_vo_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
