/*
 * Holds three lists of int32 ids, SkillIds, TalentIds and SceneIds, as protobuf fields 1, 2 and 3.
 * The codecs write each non-empty list as one packed, length-delimited block. MergeFrom accepts
 * both that packed form and one-value-per-tag entries for the same field, appending to the lists
 * either way.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>掉落池（技能、天赋、场景）</summary>
  public sealed class DropPool_S2C : pb::IMessage
  {
    private static readonly pb::MessageParser<DropPool_S2C> _parser = new pb::MessageParser<DropPool_S2C>(() => new DropPool_S2C());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DropPool_S2C> Parser { get { return _parser; } }

    public const int SkillIdsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2, which makes the codec write the list packed: one tag,
    /// one byte count, then the varints back to back.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_skillIds_codec
        = pb::FieldCodec.ForInt32(10);
    private readonly pbc::RepeatedField<int> skillIds_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SkillIds {
      get { return skillIds_; }
    }

    public const int TalentIdsFieldNumber = 2;
    /// <summary>
    /// Tags 18 and 26 are fields 2 and 3 with the same packed wire type.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_talentIds_codec
        = pb::FieldCodec.ForInt32(18);
    private readonly pbc::RepeatedField<int> talentIds_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> TalentIds {
      get { return talentIds_; }
    }

    public const int SceneIdsFieldNumber = 3;
    private static readonly pb::FieldCodec<int> _repeated_sceneIds_codec
        = pb::FieldCodec.ForInt32(26);
    private readonly pbc::RepeatedField<int> sceneIds_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SceneIds {
      get { return sceneIds_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // The order of these three calls fixes the field order on the wire; empty lists contribute
      // nothing.
      skillIds_.WriteTo(output, _repeated_skillIds_codec);
      talentIds_.WriteTo(output, _repeated_talentIds_codec);
      sceneIds_.WriteTo(output, _repeated_sceneIds_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // For SkillIds = {1, 300}, the size is 1 tag byte + 1 length byte + 1 + 2 value bytes = 5.
      size += skillIds_.CalculateSize(_repeated_skillIds_codec);
      size += talentIds_.CalculateSize(_repeated_talentIds_codec);
      size += sceneIds_.CalculateSize(_repeated_sceneIds_codec);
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
          // Tag 10 is the packed block and tag 8 is a single unpacked varint. AddEntriesFrom
          // handles both, so input in either encoding is read.
          case 10:
          case 8: {
            skillIds_.AddEntriesFrom(input, _repeated_skillIds_codec);
            break;
          }
          // TalentIds pairs its packed tag 18 with the single-value tag 16.
          case 18:
          case 16: {
            talentIds_.AddEntriesFrom(input, _repeated_talentIds_codec);
            break;
          }
          // SceneIds pairs its packed tag 26 with the single-value tag 24.
          case 26:
          case 24: {
            sceneIds_.AddEntriesFrom(input, _repeated_sceneIds_codec);
            break;
          }
        }
      }
    }

  }

  #endregion
}

#pragma warning restore 1591, 0612, 3021
