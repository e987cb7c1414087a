/*
 * Holds an int key with an int value and converts the pair to and from protobuf wire bytes. Both
 * fields are varints, so the encoded length depends on the numbers themselves. A zero field is
 * neither counted nor written, which keeps CalculateSize consistent with WriteTo. Parsing
 * overwrites fields in place and leaves absent ones untouched.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 一个k/v结构
  /// </summary>
  public sealed class IntKeyValueVO : pb::IMessage {
    private static readonly pb::MessageParser<IntKeyValueVO> _parser = new pb::MessageParser<IntKeyValueVO>(() => new IntKeyValueVO());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<IntKeyValueVO> Parser { get { return _parser; } }

    public const int KeyFieldNumber = 1;
    private int key_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Key {
      get { return key_; }
      set {
        key_ = value;
      }
    }

    public const int ValueFieldNumber = 2;
    private int value_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Value {
      get { return value_; }
      set {
        value_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Key != 0) {
        // Tag 8 is field 1 as a varint, (1 << 3) | 0.
        output.WriteRawTag(8);
        output.WriteInt32(Key);
      }
      if (Value != 0) {
        // Tag 16 is field 2 as a varint, (2 << 3) | 0.
        output.WriteRawTag(16);
        output.WriteInt32(Value);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Key != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Key);
      }
      if (Value != 0) {
        // Value 1 costs 1 + 1 = 2 bytes and Value -1 costs 1 + 10 = 11, because negative int32
        // values are sign-extended to ten varint bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Value);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 only at the end of input, which ends the loop; a key or value tag seen
      // twice overwrites the earlier read, so the last one wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags for other fields are consumed and discarded rather than kept.
            input.SkipLastField();
            break;
          case 8: {
            Key = input.ReadInt32();
            break;
          }
          case 16: {
            Value = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
