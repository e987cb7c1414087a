/*
 * Client request that ends a challenge battle, carrying the challenge id, the fight result and a
 * finish flag. WriteTo and CalculateSize must skip the same fields, since the size given by
 * CalculateSize must match the bytes written. Fields at their default of 0, false or null are left
 * out of the output, and on reading an absent field keeps that default. MergeFrom reads tags until
 * the stream ends, skipping any it does not know.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>挑战战斗-结算请求</summary>
  public sealed class ChallengeBattleEnd_C2S : pb::IMessage
  {
    /// <summary>
    /// The factory gives the parser an empty message to merge each input into.
    /// </summary>
    private static readonly pb::MessageParser<ChallengeBattleEnd_C2S> _parser = new pb::MessageParser<ChallengeBattleEnd_C2S>(() => new ChallengeBattleEnd_C2S());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChallengeBattleEnd_C2S> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int ResultVOFieldNumber = 2;
    private global::Proto.HotFix.FightResultVO resultVO_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.FightResultVO ResultVO {
      get { return resultVO_; }
      set {
        resultVO_ = value;
      }
    }

    public const int FinishFieldNumber = 3;
    private bool finish_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Finish {
      get { return finish_; }
      set {
        finish_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 shifted left by 3 with wire type 0 (varint).
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (resultVO_ != null) {
        // Tag 18 is field 2 with wire type 2 (length-delimited), used for the nested message.
        output.WriteRawTag(18);
        output.WriteMessage(ResultVO);
      }
      if (Finish != false) {
        output.WriteRawTag(24);
        output.WriteBool(Finish);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (resultVO_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ResultVO);
      }
      if (Finish != false) {
        // One byte for tag 24 plus one byte for the bool value.
        size += 1 + 1;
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
          case 18: {
            // A second field-2 record merges into the existing result instead of replacing it.
            if (resultVO_ == null) {
              resultVO_ = new global::Proto.HotFix.FightResultVO();
            }
            input.ReadMessage(resultVO_);
            break;
          }
          case 24: {
            Finish = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
