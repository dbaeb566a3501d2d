/*
 * Checks the validation errors that UserService and PostService give for blank or invalid input,
 * using ids that need no rows behind them.
 */
using com.Bliss.Infrastructure;
using com.Bliss.ServiceFacade.Post.Request;
using com.Bliss.ServiceFacade.User.Request;
using com.Bliss.Services;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The services' own rules, which answer before any database is reached.
    /// </summary>
    public class ServiceRuleTests
    {
        /// <summary>
        /// Each case breaks one field: company 0, or a blank email, name or password given as a
        /// single space, so whitespace counts as empty.
        /// </summary>
        [Theory]
        [InlineData(0, "a@b.c", "Ann", "pw", "Oops! Invalid Company.")]
        [InlineData(1, " ", "Ann", "pw", "Oops! Email can't be empty.")]
        [InlineData(1, "a@b.c", " ", "pw", "Oops! Name can't be empty.")]
        [InlineData(1, "a@b.c", "Ann", " ", "Oops! Password can't be empty.")]
        public void CreateUserRejectsMissingFields(int company, string email, string name, string password, string error)
        {
            IUserService service = new UserService();
            var response = service.CreateUser(new CreateUserRequest { CompanyId = company, EmailId = email, Name = name, Password = password });
            Assert.True(response.HasErrors);
            // Errors must hold exactly this one message, and Data, the SSO token on success, stays
            // null.
            Assert.Equal(new[] { error }, response.Errors);
            Assert.Null(response.Data);
        }

        [Fact]
        public void CreateGroupRejectsAnEmptyName()
        {
            IUserService service = new UserService();
            // A name of spaces only is rejected the same as an empty one.
            Response response = service.CreateGroup(new CreateGroupRequest { UserId = 1, GroupName = "  " });
            Assert.True(response.HasErrors);
            Assert.Equal(new[] { "Oops! Group name can't be empty." }, response.Errors);
        }

        [Fact]
        public void PostAndPrivateMessageRejectAnEmptyMessage()
        {
            IPostService service = new PostService();
            Response post = service.Post(new PostRequest { FromUserID = 1, Message = " " });
            // The post is a single space and the private message an empty string; both fail, each
            // with its own wording.
            Response message = service.SendPrivateMessage(new SendPrivateMessageRequest { FromUserID = 1, ToUserID = 2, Message = "" });
            Assert.Equal(new[] { "Oops! Can't post empty message." }, post.Errors);
            Assert.Equal(new[] { "Oops! Can't send empty message." }, message.Errors);
            Assert.True(post.HasErrors && message.HasErrors);
        }
    }
}
