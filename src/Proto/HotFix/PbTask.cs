/*
 * Protocol Buffers messages for the daily box reward and for temple init, level-up and activation
 * data. Each type pairs a shared static parser with WriteTo, CalculateSize and MergeFrom, which
 * must agree on the tag of every field: field 1 as a varint uses tag 8, and field 1 as a
 * length-delimited message uses tag 10. Fields holding their default value are not written, and
 * reading merges into the current instance rather than replacing it.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto.HotFix {

  /// <summary>
  ///每日福利
  /// </summary>
  public sealed class TaskDailyGetBoxReward_S2C : pb::IMessage {
    /// <summary>
    /// One static parser serves every read of this type; its factory gives each parse a fresh empty
    /// message.
    /// </summary>
    private static readonly pb::MessageParser<TaskDailyGetBoxReward_S2C> _parser = new pb::MessageParser<TaskDailyGetBoxReward_S2C>(() => new TaskDailyGetBoxReward_S2C());
    /// <summary>Field number for the "boxHadReward" field.</summary>
    public const int BoxHadRewardFieldNumber = 1;
    private bool boxHadReward_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TaskDailyGetBoxReward_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BoxHadReward {
      get { return boxHadReward_; }
      set {
        boxHadReward_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // False is the default, so it is omitted; a reader that finds no field 1 gets false, which
      // matches what was written.
      if (BoxHadReward != false) {
        output.WriteRawTag(8);
        output.WriteBool(BoxHadReward);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (BoxHadReward != false) {
        // One byte for tag 8 plus one byte for the bool value, so a true flag makes the message 2
        // bytes and false makes it 0.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; unknown tags are skipped
      // so that fields this type does not know are passed over instead of failing.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            BoxHadReward = input.ReadBool();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  ///神殿
  /// </summary>
  public sealed class TempleInit_S2C : pb::IMessage {
    private static readonly pb::MessageParser<TempleInit_S2C> _parser = new pb::MessageParser<TempleInit_S2C>(() => new TempleInit_S2C());
    /// <summary>Field number for the "templeVO" field.</summary>
    public const int TempleVOFieldNumber = 1;
    /// <summary>
    /// Each list element is written as its own tag 10 entry followed by its length-prefixed bytes.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.IntKeyValueVO> _repeated_templeVO_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.IntKeyValueVO.Parser);
    /// <summary>
    /// Readonly and created up front, so TempleVO is never null and callers add to it instead of
    /// assigning it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> templeVO_ = new pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TempleInit_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> TempleVO {
      get { return templeVO_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing, so an empty repeated field is absent on the wire.
      templeVO_.WriteTo(output, _repeated_templeVO_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += templeVO_.CalculateSize(_repeated_templeVO_codec);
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
            // AddEntriesFrom appends, so merging two inputs into one instance joins their lists.
            templeVO_.AddEntriesFrom(input, _repeated_templeVO_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  ///神殿升级
  /// </summary>
  public sealed class TempleLvUp_C2S : pb::IMessage {
    private static readonly pb::MessageParser<TempleLvUp_C2S> _parser = new pb::MessageParser<TempleLvUp_C2S>(() => new TempleLvUp_C2S());
    /// <summary>Field number for the "sn" field.</summary>
    public const int SnFieldNumber = 1;
    private int sn_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TempleLvUp_C2S> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sn {
      get { return sn_; }
      set {
        sn_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is the default and is not written; e.g. Sn 5 writes tag 8 and then a one-byte varint.
      if (Sn != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Sn);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Sn != 0) {
        // The varint length depends on the value: Sn 5 takes 1 byte and Sn 300 takes 2, giving
        // sizes 2 and 3; a negative Sn takes 10 bytes as an int32 varint.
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
            // If field 1 appears more than once in the input, the last value read is kept.
            Sn = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Server reply carrying one temple entry; unlike TempleInit_S2C and TempleActive_S2C it holds a
  /// single optional message rather than a list.
  /// </summary>
  public sealed class TempleLvUp_S2C : pb::IMessage {
    private static readonly pb::MessageParser<TempleLvUp_S2C> _parser = new pb::MessageParser<TempleLvUp_S2C>(() => new TempleLvUp_S2C());
    /// <summary>Field number for the "templeVO" field.</summary>
    public const int TempleVOFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent, and the getter returns it as null.
    /// </summary>
    private global::Proto.HotFix.IntKeyValueVO templeVO_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TempleLvUp_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.IntKeyValueVO TempleVO {
      get { return templeVO_; }
      set {
        templeVO_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A null entry is left out entirely, while a set but empty entry is still written as tag 10
      // with length 0.
      if (templeVO_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(TempleVO);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (templeVO_ != null) {
        // One tag byte plus ComputeMessageSize, which covers the length prefix and the nested
        // bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TempleVO);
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
            // An existing entry is merged into rather than replaced, so its set fields survive
            // unless the input overwrites them.
            if (templeVO_ == null) {
              templeVO_ = new global::Proto.HotFix.IntKeyValueVO();
            }
            input.ReadMessage(templeVO_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  ///神殿激活
  /// </summary>
  public sealed class TempleActive_S2C : pb::IMessage {
    private static readonly pb::MessageParser<TempleActive_S2C> _parser = new pb::MessageParser<TempleActive_S2C>(() => new TempleActive_S2C());
    /// <summary>Field number for the "templeVO" field.</summary>
    public const int TempleVOFieldNumber = 1;
    private static readonly pb::FieldCodec<global::Proto.HotFix.IntKeyValueVO> _repeated_templeVO_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.IntKeyValueVO.Parser);
    /// <summary>
    /// Same layout as TempleInit_S2C: a readonly list that is never null.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> templeVO_ = new pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TempleActive_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> TempleVO {
      get { return templeVO_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      templeVO_.WriteTo(output, _repeated_templeVO_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += templeVO_.CalculateSize(_repeated_templeVO_codec);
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
            // As in TempleInit_S2C, entries are appended, so repeated merges accumulate.
            templeVO_.AddEntriesFrom(input, _repeated_templeVO_codec);
            break;
          }
        }
      }
    }
  }
}
