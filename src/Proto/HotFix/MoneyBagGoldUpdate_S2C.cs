/*
 * Server push of the gold amount as a 64-bit integer. A gold of 0 writes nothing and gives a size
 * of 0, so a message without field 1 reads back as 0. Other tags are skipped when reading.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>金币更新</summary>
  public sealed class MoneyBagGoldUpdate_S2C : pb::IMessage
  {
    private static readonly pb::MessageParser<MoneyBagGoldUpdate_S2C> _parser = new pb::MessageParser<MoneyBagGoldUpdate_S2C>(() => new MoneyBagGoldUpdate_S2C());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MoneyBagGoldUpdate_S2C> Parser { get { return _parser; } }

    public const int GoldFieldNumber = 1;
    /// <summary>
    /// A long, so gold values beyond the int range survive the round trip.
    /// </summary>
    private long gold_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Gold {
      get { return gold_; }
      set {
        gold_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Gold != 0L) {
        output.WriteRawTag(8);
        // Written as a varint, so a negative amount takes 10 bytes.
        output.WriteInt64(Gold);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Gold != 0L) {
        // One tag byte plus the varint length; for example, 150 gives 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Gold);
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
            // A later field-1 record overwrites an earlier one.
            Gold = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
