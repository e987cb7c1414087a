/*
 * Wraps a single nested PlayerVO as field 1. Player stays null unless it is set or read from
 * input, and WriteTo and CalculateSize skip the field while it is null. MergeFrom creates the
 * PlayerVO the first time it sees the field and merges into it, so two field-1 records in one
 * input combine into one player; the second does not replace the first.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>登录返回</summary>
  public sealed class PlayerLogin_S2C : pb::IMessage
  {
    private static readonly pb::MessageParser<PlayerLogin_S2C> _parser = new pb::MessageParser<PlayerLogin_S2C>(() => new PlayerLogin_S2C());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerLogin_S2C> Parser { get { return _parser; } }

    public const int PlayerFieldNumber = 1;
    private global::Proto.HotFix.PlayerVO player_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.PlayerVO Player {
      get { return player_; }
      set {
        player_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (player_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Player);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (player_ != null) {
        // A nested message costs its tag, a varint of its body length and the body;
        // ComputeMessageSize adds these up by calling PlayerVO.CalculateSize.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Player);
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
            if (player_ == null) {
              player_ = new global::Proto.HotFix.PlayerVO();
            }
            input.ReadMessage(player_);
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
