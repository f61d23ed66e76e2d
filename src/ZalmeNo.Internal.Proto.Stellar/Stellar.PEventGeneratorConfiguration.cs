/*
 * Holds one protocol buffer message of event generator settings and converts it between its object
 * form and the wire format through Google.Protobuf. A caller gets an instance from Parser, a
 * constructor or Clone, reads or sets the typed properties, and serializes it with WriteTo. The
 * library routes WriteTo to InternalWriteTo and sizes nested parts with CalculateSize. Parsing
 * goes the other way: MergeFrom(CodedInputStream) hands the stream to the library, which calls
 * InternalMergeFrom to send each tag to a field or keep it in _unknownFields. Scalar fields at
 * their default value and null message fields are left out of the encoding, the hash and the
 * object merge, so a default value and an absent value read the same after a round trip.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace ZalmeNo.Internal.Proto.Stellar {
    /// <summary>
    /// Implementing IBufferMessage lets the library's WriteRawMessage and ReadRawMessage call
    /// InternalWriteTo and InternalMergeFrom with ref contexts instead of going through a stream
    /// per field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public sealed class PEventGeneratorConfiguration : pb::IMessage<PEventGeneratorConfiguration>
      , pb::IBufferMessage
    {
        /// <summary>
        /// One shared parser whose factory makes an empty instance for each parse; the parse then
        /// fills it through the merge path, so every parsed message starts from all defaults.
        /// </summary>
        private static readonly pb::MessageParser<PEventGeneratorConfiguration> _parser = new pb::MessageParser<PEventGeneratorConfiguration>(() => new PEventGeneratorConfiguration());
        /// <summary>
        /// Null until the parser meets a tag this type has no case for, or a merge brings unknown
        /// fields in. Equals, GetHashCode, size, write and merge all accept the null state. Keeping
        /// these fields lets bytes for field numbers not handled here survive a parse-and-write
        /// round trip.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public static pb::MessageParser<PEventGeneratorConfiguration> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
          // Picks entry 22 of the message types in StellarEventsReflection's file descriptor. The
          // index must line up with that descriptor's declaration order, since JsonFormatter and
          // other reflection users read this type's field list from it.
          get { return global::ZalmeNo.Internal.Proto.Stellar.StellarEventsReflection.Descriptor.MessageTypes[22]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          // Explicit interface form of the same static descriptor, so code holding only an
          // IMessage reaches the same field list.
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public PEventGeneratorConfiguration() {
        }

        /// <summary>
        /// Deep copy. The repeated list and each non-null sub-message get their own clones, so
        /// editing the copy never changes the source. Strings and scalars are assigned directly
        /// because they are immutable or plain values.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public PEventGeneratorConfiguration(PEventGeneratorConfiguration other) : this() {
          name_ = other.name_;
          // RepeatedField.Clone copies each message element as well as the list, so pools in the
          // copy are separate objects.
          prizePools_ = other.prizePools_.Clone();
          prizePoolHours_ = other.prizePoolHours_;
          dropAccount_ = other.dropAccount_;
          luckyAccount_ = other.luckyAccount_;
          // A null sub-message stays null, so an absent field is still absent in the copy and
          // WriteTo and Equals give the same results for both.
          pilot_ = other.pilot_ != null ? other.pilot_.Clone() : null;
          splitPilot_ = other.splitPilot_ != null ? other.splitPilot_.Clone() : null;
          fruitSlot_ = other.fruitSlot_ != null ? other.fruitSlot_.Clone() : null;
          miniGames_ = other.miniGames_ != null ? other.miniGames_.Clone() : null;
          pilotBoost_ = other.pilotBoost_;
          piggy_ = other.piggy_ != null ? other.piggy_.Clone() : null;
          blackjack_ = other.blackjack_ != null ? other.blackjack_.Clone() : null;
          football_ = other.football_ != null ? other.football_.Clone() : null;
          minStartKf_ = other.minStartKf_;
          maxStartKf_ = other.maxStartKf_;
          minDelayTime_ = other.minDelayTime_;
          maxDelayTime_ = other.maxDelayTime_;
          timeBeforeEnd_ = other.timeBeforeEnd_;
          // UnknownFieldSet.Clone keeps null as null, so a message with no unknown data is copied
          // without allocating a set.
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public PEventGeneratorConfiguration Clone() {
          return new PEventGeneratorConfiguration(this);
        }

        /// <summary>Field number for the "name" field.</summary>
        public const int NameFieldNumber = 1;
        /// <summary>
        /// Starts as the empty string and never becomes null, because the setter rejects null; the
        /// size, write and merge code read Name.Length with no null check.
        /// </summary>
        private string name_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public string Name {
          get { return name_; }
          set {
            // CheckNotNull throws ArgumentNullException for null, so Name = null fails at the
            // assignment instead of later during serialization.
            name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "prize_pools" field.</summary>
        public const int PrizePoolsFieldNumber = 2;
        /// <summary>
        /// Tag 18 is field number 2 shifted left three bits with wire type 2 (length-delimited): 2
        /// &lt;&lt; 3 | 2 = 18. The codec writes this tag before every element and reads each
        /// element with PEventPrizePoolConfiguration.Parser.
        /// </summary>
        private static readonly pb::FieldCodec<global::ZalmeNo.Internal.Proto.Stellar.PEventPrizePoolConfiguration> _repeated_prizePools_codec
            = pb::FieldCodec.ForMessage(18, global::ZalmeNo.Internal.Proto.Stellar.PEventPrizePoolConfiguration.Parser);
        /// <summary>
        /// Readonly and created with the instance, so PrizePools is never null; there is no setter,
        /// and callers change the list in place.
        /// </summary>
        private readonly pbc::RepeatedField<global::ZalmeNo.Internal.Proto.Stellar.PEventPrizePoolConfiguration> prizePools_ = new pbc::RepeatedField<global::ZalmeNo.Internal.Proto.Stellar.PEventPrizePoolConfiguration>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public pbc::RepeatedField<global::ZalmeNo.Internal.Proto.Stellar.PEventPrizePoolConfiguration> PrizePools {
          get { return prizePools_; }
        }

        /// <summary>Field number for the "prize_pool_hours" field.</summary>
        public const int PrizePoolHoursFieldNumber = 3;
        /// <summary>
        /// Written as an unsigned varint under tag 24 (3 &lt;&lt; 3 | 0); the value 0 is the
        /// default and is not written at all.
        /// </summary>
        private ulong prizePoolHours_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public ulong PrizePoolHours {
          get { return prizePoolHours_; }
          set {
            prizePoolHours_ = value;
          }
        }

        /// <summary>Field number for the "drop_account" field.</summary>
        public const int DropAccountFieldNumber = 4;
        /// <summary>
        /// Sent as a fixed 64-bit value (wire type 1) under tag 33 = 4 &lt;&lt; 3 | 1, so its
        /// payload is always 8 bytes whatever the number.
        /// </summary>
        private double dropAccount_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public double DropAccount {
          get { return dropAccount_; }
          set {
            dropAccount_ = value;
          }
        }

        /// <summary>Field number for the "lucky_account" field.</summary>
        public const int LuckyAccountFieldNumber = 5;
        /// <summary>
        /// Varint under tag 40 = 5 &lt;&lt; 3 | 0; small values such as 5 take a single payload
        /// byte.
        /// </summary>
        private uint luckyAccount_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public uint LuckyAccount {
          get { return luckyAccount_; }
          set {
            luckyAccount_ = value;
          }
        }

        /// <summary>Field number for the "pilot" field.</summary>
        public const int PilotFieldNumber = 10;
        /// <summary>
        /// Null means absent. A fresh message, or a parsed one without field 10, returns null here,
        /// not an empty message, so callers must check before use. Parsing and MergeFrom create the
        /// instance on demand.
        /// </summary>
        private global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationPilot pilot_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationPilot Pilot {
          get { return pilot_; }
          set {
            pilot_ = value;
          }
        }

        /// <summary>Field number for the "split_pilot" field.</summary>
        public const int SplitPilotFieldNumber = 11;
        /// <summary>
        /// Follows the same absent-as-null rule as Pilot, under tag 90 = 11 &lt;&lt; 3 | 2.
        /// </summary>
        private global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationSplitPilot splitPilot_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationSplitPilot SplitPilot {
          get { return splitPilot_; }
          set {
            splitPilot_ = value;
          }
        }

        /// <summary>Field number for the "fruit_slot" field.</summary>
        public const int FruitSlotFieldNumber = 12;
        private global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationFruitSlot fruitSlot_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationFruitSlot FruitSlot {
          get { return fruitSlot_; }
          set {
            fruitSlot_ = value;
          }
        }

        /// <summary>Field number for the "mini_games" field.</summary>
        public const int MiniGamesFieldNumber = 13;
        private global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationMiniGames miniGames_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationMiniGames MiniGames {
          get { return miniGames_; }
          set {
            miniGames_ = value;
          }
        }

        /// <summary>Field number for the "pilot_boost" field.</summary>
        public const int PilotBoostFieldNumber = 14;
        /// <summary>
        /// Only true is written, under tag 112 = 14 &lt;&lt; 3 | 0 with one payload byte. False is
        /// the default and is dropped, so MergeFrom can never turn a true back into false.
        /// </summary>
        private bool pilotBoost_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public bool PilotBoost {
          get { return pilotBoost_; }
          set {
            pilotBoost_ = value;
          }
        }

        /// <summary>Field number for the "piggy" field.</summary>
        public const int PiggyFieldNumber = 15;
        private global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationPiggy piggy_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationPiggy Piggy {
          get { return piggy_; }
          set {
            piggy_ = value;
          }
        }

        /// <summary>Field number for the "blackjack" field.</summary>
        public const int BlackjackFieldNumber = 16;
        /// <summary>
        /// From field 16 on, the tag no longer fits in one varint byte: 16 &lt;&lt; 3 | 2 = 130,
        /// which is written as the two bytes 130, 1 and costs 2 in CalculateSize.
        /// </summary>
        private global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationBlackjack blackjack_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationBlackjack Blackjack {
          get { return blackjack_; }
          set {
            blackjack_ = value;
          }
        }

        /// <summary>Field number for the "football" field.</summary>
        public const int FootballFieldNumber = 17;
        private global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationFootball football_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationFootball Football {
          get { return football_; }
          set {
            football_ = value;
          }
        }

        /// <summary>Field number for the "min_start_kf" field.</summary>
        public const int MinStartKfFieldNumber = 20;
        /// <summary>
        /// The min and max pairs here and below are independent fields; nothing in this class
        /// compares a minimum with its maximum.
        /// </summary>
        private uint minStartKf_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public uint MinStartKf {
          get { return minStartKf_; }
          set {
            minStartKf_ = value;
          }
        }

        /// <summary>Field number for the "max_start_kf" field.</summary>
        public const int MaxStartKfFieldNumber = 21;
        private uint maxStartKf_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public uint MaxStartKf {
          get { return maxStartKf_; }
          set {
            maxStartKf_ = value;
          }
        }

        /// <summary>Field number for the "min_delay_time" field.</summary>
        public const int MinDelayTimeFieldNumber = 22;
        private uint minDelayTime_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public uint MinDelayTime {
          get { return minDelayTime_; }
          set {
            minDelayTime_ = value;
          }
        }

        /// <summary>Field number for the "max_delay_time" field.</summary>
        public const int MaxDelayTimeFieldNumber = 23;
        private uint maxDelayTime_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public uint MaxDelayTime {
          get { return maxDelayTime_; }
          set {
            maxDelayTime_ = value;
          }
        }

        /// <summary>Field number for the "time_before_end" field.</summary>
        public const int TimeBeforeEndFieldNumber = 24;
        private uint timeBeforeEnd_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public uint TimeBeforeEnd {
          get { return timeBeforeEnd_; }
          set {
            timeBeforeEnd_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public override bool Equals(object other) {
          // The as-cast yields null for any other type, and the typed overload turns null into
          // false.
          return Equals(other as PEventGeneratorConfiguration);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public bool Equals(PEventGeneratorConfiguration other) {
          // A null argument is never equal, even to an all-default message.
          if (ReferenceEquals(other, null)) {
            return false;
          }
          // Same reference means equal without comparing the fields.
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Name != other.Name) return false;
          // RepeatedField equality compares the count and then each element in order, so the same
          // pools in a different order make two messages unequal.
          if(!prizePools_.Equals(other.prizePools_)) return false;
          if (PrizePoolHours != other.PrizePoolHours) return false;
          // Bitwise comparison: NaN equals NaN when the bits match, and 0.0 and -0.0 are unequal,
          // unlike the == operator.
          if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(DropAccount, other.DropAccount)) return false;
          if (LuckyAccount != other.LuckyAccount) return false;
          // object.Equals treats two nulls as equal, but null against an empty sub-message as
          // unequal, matching the wire form where an empty sub-message is still written.
          if (!object.Equals(Pilot, other.Pilot)) return false;
          if (!object.Equals(SplitPilot, other.SplitPilot)) return false;
          if (!object.Equals(FruitSlot, other.FruitSlot)) return false;
          if (!object.Equals(MiniGames, other.MiniGames)) return false;
          if (PilotBoost != other.PilotBoost) return false;
          if (!object.Equals(Piggy, other.Piggy)) return false;
          if (!object.Equals(Blackjack, other.Blackjack)) return false;
          if (!object.Equals(Football, other.Football)) return false;
          if (MinStartKf != other.MinStartKf) return false;
          if (MaxStartKf != other.MaxStartKf) return false;
          if (MinDelayTime != other.MinDelayTime) return false;
          if (MaxDelayTime != other.MaxDelayTime) return false;
          if (TimeBeforeEnd != other.TimeBeforeEnd) return false;
          // Unknown fields count toward equality; two null sets compare equal.
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public override int GetHashCode() {
          // Starts at 1 and XORs in each non-default field, so the order of the steps does not
          // change the result. Messages that are equal under Equals hold the same non-default
          // fields and so get the same hash.
          int hash = 1;
          if (Name.Length != 0) hash ^= Name.GetHashCode();
          // The list always feeds the hash, even when it is empty.
          hash ^= prizePools_.GetHashCode();
          if (PrizePoolHours != 0UL) hash ^= PrizePoolHours.GetHashCode();
          if (DropAccount != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(DropAccount);
          if (LuckyAccount != 0) hash ^= LuckyAccount.GetHashCode();
          if (pilot_ != null) hash ^= Pilot.GetHashCode();
          if (splitPilot_ != null) hash ^= SplitPilot.GetHashCode();
          if (fruitSlot_ != null) hash ^= FruitSlot.GetHashCode();
          if (miniGames_ != null) hash ^= MiniGames.GetHashCode();
          if (PilotBoost) hash ^= PilotBoost.GetHashCode();
          if (piggy_ != null) hash ^= Piggy.GetHashCode();
          if (blackjack_ != null) hash ^= Blackjack.GetHashCode();
          if (football_ != null) hash ^= Football.GetHashCode();
          if (MinStartKf != 0) hash ^= MinStartKf.GetHashCode();
          if (MaxStartKf != 0) hash ^= MaxStartKf.GetHashCode();
          if (MinDelayTime != 0) hash ^= MinDelayTime.GetHashCode();
          if (MaxDelayTime != 0) hash ^= MaxDelayTime.GetHashCode();
          if (TimeBeforeEnd != 0) hash ^= TimeBeforeEnd.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public override string ToString() {
          // Builds JSON from the descriptor, so the text uses the schema's field names rather than
          // the C# property names.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
          // Hands off to the library, which wraps the stream in a write context and calls
          // InternalWriteTo below.
          output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          // Fields are written in ascending field-number order, each only when it is non-default.
          // An all-default message with no unknown fields therefore writes zero bytes.
          if (Name.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Name);
          }
          // Each pool becomes its own tag-18 record with a length prefix; an empty list writes
          // nothing.
          prizePools_.WriteTo(ref output, _repeated_prizePools_codec);
          if (PrizePoolHours != 0UL) {
            output.WriteRawTag(24);
            output.WriteUInt64(PrizePoolHours);
          }
          if (DropAccount != 0D) {
            output.WriteRawTag(33);
            output.WriteDouble(DropAccount);
          }
          if (LuckyAccount != 0) {
            output.WriteRawTag(40);
            output.WriteUInt32(LuckyAccount);
          }
          if (pilot_ != null) {
            output.WriteRawTag(82);
            // WriteMessage writes the sub-message's CalculateSize result as a length prefix before
            // its body. The size and write paths, here and in each sub-message, must therefore
            // include exactly the same fields.
            output.WriteMessage(Pilot);
          }
          if (splitPilot_ != null) {
            output.WriteRawTag(90);
            output.WriteMessage(SplitPilot);
          }
          if (fruitSlot_ != null) {
            output.WriteRawTag(98);
            output.WriteMessage(FruitSlot);
          }
          if (miniGames_ != null) {
            output.WriteRawTag(106);
            output.WriteMessage(MiniGames);
          }
          if (PilotBoost != false) {
            output.WriteRawTag(112);
            output.WriteBool(PilotBoost);
          }
          if (piggy_ != null) {
            output.WriteRawTag(122);
            output.WriteMessage(Piggy);
          }
          if (blackjack_ != null) {
            // The two bytes are the varint form of tag 130: the low seven bits with the
            // continuation bit set give 130, and the high part gives 1.
            output.WriteRawTag(130, 1);
            output.WriteMessage(Blackjack);
          }
          if (football_ != null) {
            output.WriteRawTag(138, 1);
            output.WriteMessage(Football);
          }
          if (MinStartKf != 0) {
            output.WriteRawTag(160, 1);
            output.WriteUInt32(MinStartKf);
          }
          if (MaxStartKf != 0) {
            output.WriteRawTag(168, 1);
            output.WriteUInt32(MaxStartKf);
          }
          if (MinDelayTime != 0) {
            output.WriteRawTag(176, 1);
            output.WriteUInt32(MinDelayTime);
          }
          if (MaxDelayTime != 0) {
            output.WriteRawTag(184, 1);
            output.WriteUInt32(MaxDelayTime);
          }
          if (TimeBeforeEnd != 0) {
            output.WriteRawTag(192, 1);
            output.WriteUInt32(TimeBeforeEnd);
          }
          if (_unknownFields != null) {
            // Unknown fields go out last, after every known field, in the form they were read.
            _unknownFields.WriteTo(ref output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public int CalculateSize() {
          // Mirrors InternalWriteTo field by field. For example, Name = "abc" adds 1 tag byte plus
          // ComputeStringSize, which is 1 length byte plus 3 bytes of text, for a total of 5.
          int size = 0;
          if (Name.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
          }
          // Covers the tag, length prefix and body of each element; an empty list adds 0.
          size += prizePools_.CalculateSize(_repeated_prizePools_codec);
          if (PrizePoolHours != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(PrizePoolHours);
          }
          if (DropAccount != 0D) {
            // One tag byte plus the fixed 8-byte double, with no varint to measure.
            size += 1 + 8;
          }
          if (LuckyAccount != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LuckyAccount);
          }
          if (pilot_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Pilot);
          }
          if (splitPilot_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(SplitPilot);
          }
          if (fruitSlot_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(FruitSlot);
          }
          if (miniGames_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(MiniGames);
          }
          if (PilotBoost != false) {
            // One tag byte plus the one-byte varint for true.
            size += 1 + 1;
          }
          if (piggy_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Piggy);
          }
          if (blackjack_ != null) {
            // 2 rather than 1 because tag 130 takes two varint bytes.
            size += 2 + pb::CodedOutputStream.ComputeMessageSize(Blackjack);
          }
          if (football_ != null) {
            size += 2 + pb::CodedOutputStream.ComputeMessageSize(Football);
          }
          if (MinStartKf != 0) {
            // Example: MinStartKf = 300 needs two varint bytes because 300 is above 127, so this
            // adds 2 + 2 = 4.
            size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MinStartKf);
          }
          if (MaxStartKf != 0) {
            size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaxStartKf);
          }
          if (MinDelayTime != 0) {
            size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MinDelayTime);
          }
          if (MaxDelayTime != 0) {
            size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaxDelayTime);
          }
          if (TimeBeforeEnd != 0) {
            size += 2 + pb::CodedOutputStream.ComputeUInt32Size(TimeBeforeEnd);
          }
          if (_unknownFields != null) {
            // The set reports the size of its stored tags and payloads, which InternalWriteTo
            // writes as they are.
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public void MergeFrom(PEventGeneratorConfiguration other) {
          // Merging a null message is a no-op rather than an error.
          if (other == null) {
            return;
          }
          // Non-default scalars from other overwrite ours, and defaults in other never clear a
          // value. If ours has Name "a" and other has "", the result keeps "a".
          if (other.Name.Length != 0) {
            Name = other.Name;
          }
          // Appends other's pools after ours with no check for duplicates: 2 here plus 3 in other
          // gives 5.
          prizePools_.Add(other.prizePools_);
          if (other.PrizePoolHours != 0UL) {
            PrizePoolHours = other.PrizePoolHours;
          }
          if (other.DropAccount != 0D) {
            DropAccount = other.DropAccount;
          }
          if (other.LuckyAccount != 0) {
            LuckyAccount = other.LuckyAccount;
          }
          if (other.pilot_ != null) {
            // An empty target is created first, so the merge below goes field by field into our
            // sub-message instead of replacing it.
            if (pilot_ == null) {
              Pilot = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationPilot();
            }
            Pilot.MergeFrom(other.Pilot);
          }
          if (other.splitPilot_ != null) {
            if (splitPilot_ == null) {
              SplitPilot = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationSplitPilot();
            }
            SplitPilot.MergeFrom(other.SplitPilot);
          }
          if (other.fruitSlot_ != null) {
            if (fruitSlot_ == null) {
              FruitSlot = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationFruitSlot();
            }
            FruitSlot.MergeFrom(other.FruitSlot);
          }
          if (other.miniGames_ != null) {
            if (miniGames_ == null) {
              MiniGames = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationMiniGames();
            }
            MiniGames.MergeFrom(other.MiniGames);
          }
          if (other.PilotBoost != false) {
            PilotBoost = other.PilotBoost;
          }
          if (other.piggy_ != null) {
            if (piggy_ == null) {
              Piggy = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationPiggy();
            }
            Piggy.MergeFrom(other.Piggy);
          }
          if (other.blackjack_ != null) {
            if (blackjack_ == null) {
              Blackjack = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationBlackjack();
            }
            Blackjack.MergeFrom(other.Blackjack);
          }
          if (other.football_ != null) {
            if (football_ == null) {
              Football = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationFootball();
            }
            Football.MergeFrom(other.Football);
          }
          if (other.MinStartKf != 0) {
            MinStartKf = other.MinStartKf;
          }
          if (other.MaxStartKf != 0) {
            MaxStartKf = other.MaxStartKf;
          }
          if (other.MinDelayTime != 0) {
            MinDelayTime = other.MinDelayTime;
          }
          if (other.MaxDelayTime != 0) {
            MaxDelayTime = other.MaxDelayTime;
          }
          if (other.TimeBeforeEnd != 0) {
            TimeBeforeEnd = other.TimeBeforeEnd;
          }
          // Combines both sets of unknown fields; the result stays null only when both are null.
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
          // The library calls InternalMergeFrom below. The read merges into the current state
          // rather than clearing it, so reading into a filled instance combines the two.
          input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          // ReadTag returns 0 at the end of the input, or at the end of the current length-limited
          // nested message, and that ends the loop.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                // Any tag without a case is kept in _unknownFields instead of failing. This
                // includes a known field number sent with a different wire type, such as field 1
                // as a varint (tag 8).
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 10: {
                // When a scalar field appears more than once, the later value overwrites the
                // earlier one.
                Name = input.ReadString();
                break;
              }
              case 18: {
                // Each tag-18 record adds one pool, so repeated records keep appending.
                prizePools_.AddEntriesFrom(ref input, _repeated_prizePools_codec);
                break;
              }
              case 24: {
                PrizePoolHours = input.ReadUInt64();
                break;
              }
              case 33: {
                DropAccount = input.ReadDouble();
                break;
              }
              case 40: {
                LuckyAccount = input.ReadUInt32();
                break;
              }
              case 82: {
                // A second tag-82 record in the same input merges into the existing Pilot rather
                // than replacing it.
                if (pilot_ == null) {
                  Pilot = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationPilot();
                }
                input.ReadMessage(Pilot);
                break;
              }
              case 90: {
                if (splitPilot_ == null) {
                  SplitPilot = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationSplitPilot();
                }
                input.ReadMessage(SplitPilot);
                break;
              }
              case 98: {
                if (fruitSlot_ == null) {
                  FruitSlot = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationFruitSlot();
                }
                input.ReadMessage(FruitSlot);
                break;
              }
              case 106: {
                if (miniGames_ == null) {
                  MiniGames = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationMiniGames();
                }
                input.ReadMessage(MiniGames);
                break;
              }
              case 112: {
                PilotBoost = input.ReadBool();
                break;
              }
              case 122: {
                if (piggy_ == null) {
                  Piggy = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationPiggy();
                }
                input.ReadMessage(Piggy);
                break;
              }
              // ReadTag decodes the two bytes 130, 1 back to the value 130, so the case label is
              // the full tag, not its first byte.
              case 130: {
                if (blackjack_ == null) {
                  Blackjack = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationBlackjack();
                }
                input.ReadMessage(Blackjack);
                break;
              }
              case 138: {
                if (football_ == null) {
                  Football = new global::ZalmeNo.Internal.Proto.Stellar.PEventGeneratorConfigurationFootball();
                }
                input.ReadMessage(Football);
                break;
              }
              case 160: {
                // Tag 160 = 20 << 3 | 0; like the other fields numbered 16 and above, it arrives
                // as a two-byte tag.
                MinStartKf = input.ReadUInt32();
                break;
              }
              case 168: {
                MaxStartKf = input.ReadUInt32();
                break;
              }
              case 176: {
                MinDelayTime = input.ReadUInt32();
                break;
              }
              case 184: {
                MaxDelayTime = input.ReadUInt32();
                break;
              }
              case 192: {
                TimeBeforeEnd = input.ReadUInt32();
                break;
              }
            }
          }
        }
    }

}
