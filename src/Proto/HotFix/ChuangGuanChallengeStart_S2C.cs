/*
 * Reply that a main-stage challenge has started, with no fields. WriteTo writes nothing,
 * CalculateSize returns 0, and MergeFrom reads the input to the end, skipping each field, so any
 * data sent is dropped.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>大关挑战开始返回</summary>
  public sealed class ChuangGuanChallengeStart_S2C : pb::IMessage
  {
    private static readonly pb::MessageParser<ChuangGuanChallengeStart_S2C> _parser = new pb::MessageParser<ChuangGuanChallengeStart_S2C>(() => new ChuangGuanChallengeStart_S2C());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChuangGuanChallengeStart_S2C> Parser { get { return _parser; } }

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
      // The loop still has to consume the input, since only the default skip case exists.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
