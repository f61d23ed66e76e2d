/*
 * Builds a generator configuration with nested messages and two prize pools, sends it through
 * Google.Protobuf bytes and back, and checks equality, one nested value, that a changed copy
 * differs, and the JSON text of the parsed message.
 */
using Google.Protobuf;
using Xunit;
using ZalmeNo.Internal.Proto.Stellar;

namespace RocketFootball.Tests
{
	public class GeneratorConfigurationTests
	{
		[Fact]
		public void RoundTripsThroughBytesAndNamesItsFieldsInJson()
		{
			var config = new PEventGeneratorConfiguration
			{
				Name = "football",
				PrizePoolHours = 24,
				DropAccount = 0.25,
				PilotBoost = true,
				MinStartKf = 110,
				Football = new PEventGeneratorConfigurationFootball { Rtp = 0.93, MaxWin = 500000 },
				Pilot = new PEventGeneratorConfigurationPilot { Rtp = 0.9, DropProbability = 0.1, MaxWin = 1000 }
			};
			config.PrizePools.Add(new PEventPrizePoolConfiguration { CurrentRtp = 0.5, Football = new PEventGeneratorConfigurationFootball { MaxWin = 77 } });
			config.PrizePools.Add(new PEventPrizePoolConfiguration { Probability = 0.2 });

			// ToByteArray and Parser.ParseFrom make the wire round trip, so the parsed message has
			// to equal the original field for field, including the nested messages and the
			// repeated PrizePools.
			var parsed = PEventGeneratorConfiguration.Parser.ParseFrom(config.ToByteArray());

			Assert.Equal(config, parsed);
			Assert.Equal(77UL, parsed.PrizePools[0].Football.MaxWin);
			// The copy constructor clones parsed, and changing a single scalar on the copy must
			// make it unequal, so Equals compares field values rather than references.
			Assert.NotEqual(config, new PEventGeneratorConfiguration(parsed) { MinStartKf = 111 });
			// A Google.Protobuf message's ToString formats it as JSON with lowerCamelCase field
			// names, which the three Contains checks match.
			var json = parsed.ToString();
			Assert.Contains("\"name\": \"football\"", json);
			Assert.Contains("\"prizePools\": [", json);
			Assert.Contains("\"minStartKf\": 110", json);
		}
	}
}
