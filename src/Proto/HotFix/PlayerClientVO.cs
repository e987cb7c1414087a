/*
 * Pairs an int32 Id (field 1) with a string Clientags (field 2) and moves them to and from the
 * protobuf wire format. The string never holds null: it starts empty and the setter rejects null
 * through ProtoPreconditions.CheckNotNull. WriteTo and CalculateSize rely on this when they read
 * Clientags.Length.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>客户端存档条目</summary>
  public sealed class PlayerClientVO : pb::IMessage
  {
    private static readonly pb::MessageParser<PlayerClientVO> _parser = new pb::MessageParser<PlayerClientVO>(() => new PlayerClientVO());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerClientVO> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int ClientagsFieldNumber = 2;
    private string clientags_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Clientags {
      get { return clientags_; }
      set {
        // Assigning null throws here, so the failure happens at assignment and not later during
        // serialization.
        clientags_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      // An empty string is left out like a zero, so an empty value and one never set read back the
      // same.
      if (Clientags.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Clientags);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Clientags.Length != 0) {
        // The string size counts its UTF-8 bytes plus their varint length prefix, so "abc" costs 1
        // + 1 + 3 = 5 bytes with the tag.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Clientags);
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
          // Tag 18 is field 2 with wire type 2 (length-delimited): 2 << 3 | 2.
          case 18: {
            Clientags = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
