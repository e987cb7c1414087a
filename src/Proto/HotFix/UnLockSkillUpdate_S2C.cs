/*
 * Carries a list of int skill ids and converts it to and from protobuf bytes. Writing always uses
 * the packed form: one tag, one length, then every value as a varint. Reading accepts both packed
 * and one-value-per-tag input and appends to the list either way. A short example: ids 3 and 200
 * encode as tag 10, length 3, then 1 + 2 value bytes, five bytes in all.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>解锁技能</summary>
  public sealed class UnLockSkillUpdate_S2C : pb::IMessage {
    private static readonly pb::MessageParser<UnLockSkillUpdate_S2C> _parser = new pb::MessageParser<UnLockSkillUpdate_S2C>(() => new UnLockSkillUpdate_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UnLockSkillUpdate_S2C> Parser { get { return _parser; } }

    public const int UnLockSkillFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 as length-delimited, which makes the codec write the list packed.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_unLockSkill_codec
        = pb::FieldCodec.ForInt32(10);
    /// <summary>
    /// Readonly and without a setter; callers edit the contents, not the list object.
    /// </summary>
    private readonly pbc::RepeatedField<int> unLockSkill_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> UnLockSkill {
      get { return unLockSkill_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing, not even the tag.
      unLockSkill_.WriteTo(output, _repeated_unLockSkill_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Counts the tag, the length varint and each value's varint; a negative id adds ten bytes.
      size += unLockSkill_.CalculateSize(_repeated_unLockSkill_codec);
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
          // Tag 8 is one unpacked varint and tag 10 a packed run; accepting both lets either
          // encoding fill the same list.
          case 8:
          case 10: {
            unLockSkill_.AddEntriesFrom(input, _repeated_unLockSkill_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
