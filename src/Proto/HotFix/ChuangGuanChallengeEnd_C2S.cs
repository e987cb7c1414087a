/*
 * Client request that ends a main-stage challenge, carrying just the fight result as a nested
 * message. A null result writes nothing and gives a size of 0. On reading, each field-1 record
 * merges into the result, which is created on first need, and unknown tags are skipped.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>大关挑战-结算请求</summary>
  public sealed class ChuangGuanChallengeEnd_C2S : pb::IMessage
  {
    private static readonly pb::MessageParser<ChuangGuanChallengeEnd_C2S> _parser = new pb::MessageParser<ChuangGuanChallengeEnd_C2S>(() => new ChuangGuanChallengeEnd_C2S());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChuangGuanChallengeEnd_C2S> Parser { get { return _parser; } }

    public const int ResultVOFieldNumber = 1;
    private global::Proto.HotFix.FightResultVO resultVO_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.FightResultVO ResultVO {
      get { return resultVO_; }
      set {
        resultVO_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (resultVO_ != null) {
        // Tag 10 is field 1 with wire type 2: the nested message follows with a length prefix.
        output.WriteRawTag(10);
        output.WriteMessage(ResultVO);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (resultVO_ != null) {
        // One tag byte plus the nested message's size including its length prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ResultVO);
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
            // Later records merge into the same object, so its fields build up across records.
            if (resultVO_ == null) {
              resultVO_ = new global::Proto.HotFix.FightResultVO();
            }
            input.ReadMessage(resultVO_);
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
