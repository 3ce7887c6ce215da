/*
 * Pins down the plugin's own JSON reader, JsonParser, on raw strings: which CLR type each JSON
 * value becomes, how escapes and nesting decode, when keys ignore case, and which malformed texts
 * throw FormatException. Decode always passes false as the second argument, so keys keep their
 * case unless a test builds the parser itself with true. One test also feeds decoded trees to the
 * reply classes' FromJson, which reads the fields from inside a single wrapping key.
 */
using System;
using System.Collections.Generic;
using GCEAutomation;
using Xunit;

namespace FenriRio.Tests
{
    public class JsonParserTests
    {
        static object Decode(string json)
        {
            return new JsonParser(json, false).Decode();
        }

        [Fact]
        public void EachValueTypeBecomesItsClrType()
        {
            // Integers become long, and numbers with a fraction or exponent become double, so 2E3
            // gives 2000.0. The value 9007199254740993 is 2^53 + 1, which a double cannot hold
            // exactly, so an exact match shows integers are not read through double.
            Dictionary<string, object> o = (Dictionary<string, object>)Decode(
                "{\"i\":-42,\"big\":9007199254740993,\"d\":1.5,\"e\":2E3,\"t\":true,\"f\":false,\"s\":\"x\",\"n\":null}");
            Assert.Equal(-42L, Assert.IsType<long>(o["i"]));
            Assert.Equal(9007199254740993L, o["big"]);
            Assert.Equal(1.5, Assert.IsType<double>(o["d"]));
            Assert.Equal(2000.0, Assert.IsType<double>(o["e"]));
            Assert.Equal(true, o["t"]);
            Assert.Equal(false, o["f"]);
            Assert.Equal("x", o["s"]);
            Assert.Null(o["n"]);
        }

        [Fact]
        public void EscapesAreDecoded()
        {
            Assert.Equal("a\"b\\c/d\b\f\n\r\té", Decode("\"a\\\"b\\\\c\\/d\\b\\f\\n\\r\\t\\u00e9\""));
        }

        [Fact]
        public void NestedObjectsAndArrays()
        {
            // Spaces are allowed around every token. Objects become Dictionary<string, object>,
            // arrays become List<object>, and empty ones come back empty, not null.
            Dictionary<string, object> o = (Dictionary<string, object>)Decode(" { \"a\" : [ 1 , { \"b\" : [ ] } , { } ] } ");
            List<object> a = Assert.IsType<List<object>>(o["a"]);
            Assert.Equal(3, a.Count);
            Assert.Empty((List<object>)((Dictionary<string, object>)a[1])["b"]);
            Assert.Empty((Dictionary<string, object>)a[2]);
        }

        [Fact]
        public void KeysIgnoreCaseOnlyWhenAsked()
        {
            Assert.False(((Dictionary<string, object>)Decode("{\"Success\":true}")).ContainsKey("success"));
            Assert.True(((Dictionary<string, object>)new JsonParser("{\"Success\":true}", true).Decode()).ContainsKey("success"));
        }

        [Fact]
        public void RepliesWrappedInOneKeyAreReadFromInside()
        {
            user.EnumTenantsResult tenants = new user.EnumTenantsResult();
            tenants.FromJson((Dictionary<string, object>)Decode("{\"JsonEnumTenantsResult\":{\"Success\":true,\"Tenants\":[{\"Email\":\"a@b.example\"}]}}"));
            Assert.True(tenants.Success);
            Assert.Equal("a@b.example", tenants.Tenants[0].Email);

            user.EnumUserResult users = new user.EnumUserResult();
            users.FromJson((Dictionary<string, object>)Decode("{\"JsonEnumUserResult\":{\"Success\":true,\"UserList\":[{\"Email\":\"c@d.example\"}]}}"));
            Assert.Equal("c@d.example", users.UserList[0].Email);

            Guid id = Guid.NewGuid();
            user.GuidResult created = new user.GuidResult();
            // GuidResult reads its Guid from inside a JsonCreateTenantResult wrapper, and the
            // GUID's text comes back as a Guid value equal to the one written.
            created.FromJson((Dictionary<string, object>)Decode("{\"JsonCreateTenantResult\":{\"Success\":true,\"Guid\":\"" + id + "\"}}"));
            Assert.Equal(id, created.Guid);
        }

        /// <summary>
        /// Each case breaks a different rule: an unclosed object, a trailing comma, an unterminated
        /// string, an unknown escape, text after a complete value, and empty input. All must end in
        /// FormatException rather than another exception or a partial result.
        /// </summary>
        [Theory]
        [InlineData("{\"a\":1")]
        [InlineData("[1,]")]
        [InlineData("\"open")]
        [InlineData("\"\\q\"")]
        [InlineData("{\"a\":1} x")]
        [InlineData("")]
        public void TextThatIsNotJsonThrows(string json)
        {
            Assert.Throws<FormatException>(() => Decode(json));
        }
    }
}
