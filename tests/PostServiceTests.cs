/*
 * Checks PostService through its public calls. Each test starts from a new company and new users
 * from Data, so rows left by other tests never match. Small helpers post, answer a private thread,
 * and read the feed, replies, private threads and group messages. Every write asserts that its
 * response has no errors before anything is read back.
 */
using System.Collections.Generic;
using System.Linq;
using com.Bliss.Infrastructure;
using com.Bliss.ServiceFacade.Post.Request;
using com.Bliss.Services;
using Xunit;

namespace BackEnd.Tests
{
    public class PostServiceTests
    {
        readonly IPostService service = new PostService();

        [Fact]
        public void GetPostsReadsTheCompanyFeed()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company);
            Post(ann, "hello");
            IPost post = Feed(company).Single();
            // Comparing object arrays checks the message, the sender id and the sender's email in
            // one assertion.
            Assert.Equal(new object[] { "hello", ann.ID, ann.Email }, new object[] { post.Message, post.FromId, post.PostedBy.Email });
        }

        [Fact]
        public void TheFeedLeavesOutRepliesPrivateGroupAndOtherCompaniesPosts()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company), bob = Data.NewUser(company);
            IPost top = Post(ann, "top");
            Post(bob, "reply", toPostId: top.Id);
            // Together with the reply, the group post, the private message and the post from
            // another company are the kinds of post the feed must leave out, so only top remains.
            Post(bob, "group", groupId: Data.NewGroup(bob).Id);
            service.SendPrivateMessage(new SendPrivateMessageRequest { FromUserID = bob.ID, ToUserID = ann.ID, Message = "private" });
            Post(Data.NewUser(Data.NewCompany()), "elsewhere");
            Assert.Equal(new[] { "top" }, Feed(company).Select(p => p.Message));
        }

        [Fact]
        public void PostSavesPostsRepliesAndGroupPosts()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company);
            IPost top = Post(ann, "top");
            Post(ann, "reply", toPostId: top.Id);
            int groupId = Data.NewGroup(ann).Id;
            Post(ann, "to the group", groupId: groupId);
            // A reply is read under its parent with Parent set, while the group post is read back
            // through GetGroupMessages, not the feed.
            Assert.Equal(top.Id, Replies(top).Single().Parent.Id);
            Assert.Equal("to the group", GroupMessages(groupId).Single().Message);
        }

        [Fact]
        public void GetChildPostsReadsDirectRepliesOnly()
        {
            IUser ann = Data.NewUser(Data.NewCompany());
            IPost top = Post(ann, "top");
            Post(ann, "reply", toPostId: top.Id);
            // Replies(top) here holds only the first reply, so the nested reply's parent is that
            // reply, not top.
            Post(ann, "reply to the reply", toPostId: Replies(top).Single().Id);
            Assert.Equal(new[] { "reply" }, Replies(top).Select(p => p.Message));
        }

        [Fact]
        public void SendPrivateMessageSavesItAndAnswersTheSender()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company), bob = Data.NewUser(company);
            Assert.False(service.SendPrivateMessage(new SendPrivateMessageRequest { FromUserID = ann.ID, ToUserID = bob.ID, Message = "hi" }).HasErrors);
            IPost message = PrivatePosts(bob).Single();
            Assert.Equal(new object[] { "hi", ann.ID, bob.ID }, new object[] { message.Message, message.FromId, message.PostedTo.ID });
            Answer(bob, message, "hi back");
            // An answer carries no ToUserID; the service addresses it from the thread, so Bob's
            // answer to Ann's message goes to Ann.
            Assert.Equal(ann.ID, Replies(message).Single().ToID);
        }

        [Fact]
        public void AnAnswerGoesToTheThreadsLatestSender()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company), bob = Data.NewUser(company), cid = Data.NewUser(company);
            service.SendPrivateMessage(new SendPrivateMessageRequest { FromUserID = ann.ID, ToUserID = bob.ID, Message = "hi" });
            IPost message = PrivatePosts(bob).Single();
            Answer(bob, message, "first answer");
            Answer(cid, message, "second answer");
            // After Bob's answer the thread's latest sender is Bob, so Cid's answer goes to him.
            Assert.Equal(bob.ID, Replies(message).Single(p => p.Message == "second answer").ToID);
            Answer(cid, message, "third answer");
            // Cid's own earlier answer does not make Cid the recipient of his next one; it still
            // goes to Bob.
            Assert.Equal(bob.ID, Replies(message).Single(p => p.Message == "third answer").ToID);
        }

        [Fact]
        public void GetPrivatePostsReadsThreadStartersSentOrReceived()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company), bob = Data.NewUser(company), cid = Data.NewUser(company);
            service.SendPrivateMessage(new SendPrivateMessageRequest { FromUserID = ann.ID, ToUserID = bob.ID, Message = "sent" });
            service.SendPrivateMessage(new SendPrivateMessageRequest { FromUserID = cid.ID, ToUserID = ann.ID, Message = "received" });
            service.SendPrivateMessage(new SendPrivateMessageRequest { FromUserID = bob.ID, ToUserID = cid.ID, Message = "not hers" });
            // Bob's answer is a reply, not a thread starter, and "not hers" is between Bob and
            // Cid, so Ann has exactly the two threads she sent or received.
            Answer(bob, PrivatePosts(bob).Single(p => p.Message == "sent"), "answer");
            // Sorted before comparing, since the order GetPrivatePosts returns in is not part of
            // what is checked.
            Assert.Equal(new[] { "received", "sent" }, PrivatePosts(ann).Select(p => p.Message).OrderBy(m => m));
        }

        [Fact]
        public void GetGroupMessagesReadsTopLevelPostsOfThoseGroups()
        {
            IUser ann = Data.NewUser(Data.NewCompany());
            int first = Data.NewGroup(ann).Id, second = Data.NewGroup(ann).Id, other = Data.NewGroup(ann).Id;
            Post(ann, "one", groupId: first);
            Post(ann, "two", groupId: second);
            Post(ann, "other", groupId: other);
            // The reply is posted into the first group too, yet only top-level posts count, and
            // the third group is not asked for.
            Post(ann, "reply", toPostId: GroupMessages(first).Single().Id, groupId: first);
            var messages = service.GetGroupMessages(new GetGroupMessageRequest { GroupIds = new List<int> { first, second } }).DataCollection;
            Assert.Equal(new[] { "one", "two" }, messages.Select(p => p.Message).OrderBy(m => m));
        }

        [Fact]
        public void DeletePostRemovesThePostAndItsReplies()
        {
            int company = Data.NewCompany();
            IUser ann = Data.NewUser(company);
            IPost top = Post(ann, "top");
            Post(ann, "reply", toPostId: top.Id);
            Post(ann, "reply to the reply", toPostId: Replies(top).Single().Id);
            Post(ann, "stays");
            // Deleting top must also remove its reply, leaving the feed with only the unrelated
            // post and top with no replies.
            Assert.False(service.DeletePost(new DeletePostRequest { PostID = top.Id }).HasErrors);
            Assert.Equal(new[] { "stays" }, Feed(company).Select(p => p.Message));
            Assert.Empty(Replies(top));
        }

        IPost Post(IUser from, string message, int? toPostId = null, int? groupId = null)
        {
            Assert.False(service.Post(new PostRequest { FromUserID = from.ID, Message = message, ToPostID = toPostId, GroupId = groupId }).HasErrors);
            // Replies and group posts are left out of the feed, so for them this finds nothing and
            // returns null; callers use the result only for top-level posts.
            return Feed(from.CompanyID).FirstOrDefault(p => p.Message == message);
        }

        void Answer(IUser from, IPost thread, string message)
        {
            // Only ParentPostID is set, so the service picks the recipient from the thread.
            Assert.False(service.SendPrivateMessage(new SendPrivateMessageRequest { FromUserID = from.ID, ParentPostID = thread.Id, Message = message }).HasErrors);
        }

        IEnumerable<IPost> Feed(int company)
        {
            return service.GetPosts(new GetPostRequest { CompanyId = company }).DataCollection;
        }

        IEnumerable<IPost> Replies(IPost post)
        {
            return service.GetChildPosts(new GetChildPostRequest { ParentId = post.Id }).DataCollection;
        }

        IEnumerable<IPost> PrivatePosts(IUser user)
        {
            return service.GetPrivatePosts(new GetPrivatePostRequest { UserID = user.ID }).DataCollection;
        }

        IEnumerable<IPost> GroupMessages(int groupId)
        {
            return service.GetGroupMessages(new GetGroupMessageRequest { GroupIds = new List<int> { groupId } }).DataCollection;
        }
    }
}
