/*
 * Carries an int64 OpenId, an int32 ServerId and two strings, GameToken and Md5Str, as fields 1 to
 * 4 of a protobuf message. The strings start empty and their setters reject null, so the Length
 * checks in WriteTo and CalculateSize can't hit a null. Each field is left out while it holds its
 * default, and MergeFrom overwrites any field it finds, keeping the last value when a tag repeats.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>断线重连请求</summary>
  public sealed class PlayerReconnect_C2S : pb::IMessage
  {
    private static readonly pb::MessageParser<PlayerReconnect_C2S> _parser = new pb::MessageParser<PlayerReconnect_C2S>(() => new PlayerReconnect_C2S());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerReconnect_C2S> Parser { get { return _parser; } }

    public const int OpenIdFieldNumber = 1;
    private long openId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long OpenId {
      get { return openId_; }
      set {
        openId_ = value;
      }
    }

    public const int ServerIdFieldNumber = 2;
    private int serverId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ServerId {
      get { return serverId_; }
      set {
        serverId_ = value;
      }
    }

    public const int GameTokenFieldNumber = 3;
    private string gameToken_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GameToken {
      get { return gameToken_; }
      set {
        gameToken_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int Md5StrFieldNumber = 4;
    private string md5Str_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Md5Str {
      get { return md5Str_; }
      set {
        md5Str_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // OpenId is compared with 0L because it is a long; it is written after tag 8 as a varint of
      // up to ten bytes.
      if (OpenId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(OpenId);
      }
      if (ServerId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ServerId);
      }
      if (GameToken.Length != 0) {
        // Tag 26 is field 3 with wire type 2: 3 << 3 | 2.
        output.WriteRawTag(26);
        output.WriteString(GameToken);
      }
      if (Md5Str.Length != 0) {
        // Tag 34 is field 4, length-delimited: 4 << 3 | 2.
        output.WriteRawTag(34);
        output.WriteString(Md5Str);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (OpenId != 0L) {
        // ComputeInt64Size counts the varint bytes of the 64-bit value: an OpenId of 300 takes 2
        // bytes, plus 1 for the tag.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(OpenId);
      }
      if (ServerId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ServerId);
      }
      if (GameToken.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GameToken);
      }
      if (Md5Str.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Md5Str);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags are skipped and discarded, so a sender may add fields without breaking
          // this reader.
          default:
            input.SkipLastField();
            break;
          case 8: {
            OpenId = input.ReadInt64();
            break;
          }
          case 16: {
            ServerId = input.ReadInt32();
            break;
          }
          case 26: {
            GameToken = input.ReadString();
            break;
          }
          case 34: {
            Md5Str = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
