/*
 * Checks pure helpers that need no app host: URL building, JSON shape checks, ApiResponse parsing,
 * Russian word forms and relative time text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cytalio;
using Cytalio.Helpers;
using Cytalio.Models.Api;
using Cytalio.Tools.Declension;
using TimeAgo;
using Xunit;

namespace Cytalio.Tests.Core
{
    public class CoreRulesTests
    {
        [Fact]
        public void UrlFormatterFillsAndEncodesEveryPlaceholder()
        {
            // The placeholder values contain "+", "@", "&" and a space, so each must be encoded.
            var url = UrlFormatter.FormatGet(Config.ApiPushSave,
                new Dictionary<string, string> { { "token", "a+b@example.com" }, { "push", "p&s w" }, { "os", "android" } });
            // The "os" value fills the platform parameter, and a space is encoded as "+".
            Assert.Equal("savepush?token=a%2Bb%40example.com&push=p%26s+w&platform=android", url);
            // A placeholder with no value in the dictionary throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => UrlFormatter.FormatGet(Config.ApiIdea, new Dictionary<string, string> { { "id", "1" } }));
        }

        [Fact]
        public void JHelperTellsShapesApart()
        {
            Assert.True(JHelper.IsJsonArray("[1]"));
            Assert.False(JHelper.IsJsonObject("[1]"));
            Assert.False(JHelper.IsJson("{bad"));
            // GetObject on an array returns its first element.
            Assert.Equal(2, (int)JHelper.GetObject("[{\"a\":2}]")["a"]);
            // An empty array gives null.
            Assert.Null(JHelper.GetObject("[]"));
            // GetArray on an object gives an array with that object as its only element.
            Assert.Single(JHelper.GetArray("{\"a\":1}"));
            // A bare number is neither shape and gives null.
            Assert.Null(JHelper.GetArray("5"));
        }

        [Fact]
        public void ApiResponseKeepsStatusAndOnlyNonEmptyError()
        {
            // An empty error string is stored as null, and One parses the data field.
            var ok = new ApiResponse(new Dictionary<string, object> { { "data", "{\"x\":1}" }, { "status", "OK" }, { "error", "" } });
            Assert.Equal("OK", ok.status);
            Assert.Null(ok.error);
            Assert.Equal(1, (int)ok.One()["x"]);
            var failed = new ApiResponse(new Dictionary<string, object> { { "data", null }, { "status", "Conflict" }, { "error", "not_login" } });
            Assert.Equal("not_login", failed.error);
            // Leaving out the status and error keys throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => new ApiResponse(new Dictionary<string, object> { { "data", 1 } }));
        }

        /// <summary>
        /// 1 and 121 end in 1 and take "день". 3 takes "дня", while 11 and 0 take "дней".
        /// </summary>
        [Theory]
        [InlineData(1, "день")]
        [InlineData(3, "дня")]
        [InlineData(11, "дней")]
        [InlineData(121, "день")]
        [InlineData(0, "дней")]
        public void DeclensionPicksRussianForm(int number, string word)
        {
            Assert.Equal(word, Declension.GetDeclension(number, Declension.Words.days));
        }

        [Fact]
        public void TimeAgoPicksUnitAndWordForm()
        {
            var now = new DateTime(2026, 1, 31, 12, 0, 0);
            var ru = new CultureInfo("ru-RU");
            Assert.Equal("5 секунд назад", now.AddSeconds(-5).TimeAgo(now, ru));
            Assert.Equal("2 минуты назад", now.AddMinutes(-2).TimeAgo(now, ru));
            Assert.Equal("21 час назад", now.AddHours(-21).TimeAgo(now, ru));
            // The de-DE culture gets English text.
            Assert.Equal("1 day ago", now.AddDays(-1).TimeAgo(now, new CultureInfo("de-DE")));
            // 400 days already reads as two years.
            Assert.Equal("2 года назад", now.AddDays(-400).TimeAgo(now, ru));
            // A time after now throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => now.AddSeconds(5).TimeAgo(now, ru));
        }
    }
}
