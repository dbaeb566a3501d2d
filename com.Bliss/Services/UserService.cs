/*
 * Service layer that turns each request message into a call on a fresh UserRoot and wraps the
 * result in a response object. Every method builds its own UserRoot, so this class shares no state
 * between calls and does not depend on call order. Exceptions from UserRoot never escape a method
 * body: each catch returns a response with HasErrors set, the exception message as the only error,
 * and a null or false payload. Only CreateGroup and CreateUser check their input before calling
 * UserRoot; the other methods forward request fields as given.
 */
using System;
using System.Collections.Generic;

using com.Bliss.Infrastructure;
using com.Bliss.Domain.User;
using System.Data.SqlClient;
using com.Bliss.ServiceFacade.User.Request;

namespace com.Bliss.Services
{
    public class UserService : IUserService
    {
        #region IUserService Members

        /// <summary>
        /// Looks up the bot user for the request's company and returns the User from UserRoot typed
        /// as IUser.
        /// </summary>
        public TypedResponse<IUser> GetBotUser(GetUsersRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                User user = userRoot.GetBotUser(request.CompanyId);
                return new TypedResponse<IUser>(user);
            }
            catch (Exception ex)
            {
                // Errors carries only ex.Message, so the stack trace and any inner exceptions are
                // not part of the response.
                return new TypedResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        /// <summary>
        /// Returns the users UserRoot lists for the company ID; IEnumerable&lt;User&gt; converts to
        /// IEnumerable&lt;IUser&gt; through interface covariance.
        /// </summary>
        public TypedCollectionResponse<IUser> GetUsers(GetUsersRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                IEnumerable<User> users = userRoot.GetUsers(request.CompanyId);
                return new TypedCollectionResponse<IUser>(users);
            }
            catch (Exception ex)
            {
                return new TypedCollectionResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        /// <summary>
        /// Fetches one user by request.UserID; no check on the ID is made here, so zero or negative
        /// IDs reach UserRoot unchanged.
        /// </summary>
        public TypedResponse<IUser> GetUser(GetUserRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                User user = userRoot.GetUser(request.UserID);
                return new TypedResponse<IUser>(user);
            }
            catch (Exception ex)
            {
                return new TypedResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        /// <summary>
        /// Passes email and password to UserRoot.ValidateUserLogin and wraps the User it returns.
        /// This method adds no trimming or empty checks, and any failure that UserRoot reports by
        /// throwing comes back as an error response.
        /// </summary>
        public TypedResponse<IUser> ValidateUserLogin(ValidateUserLoginRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                User user = userRoot.ValidateUserLogin(request.Email, request.Password);
                return new TypedResponse<IUser>(user);
            }
            catch (Exception ex)
            {
                return new TypedResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        /// <summary>
        /// Sends the token to the one-argument ValidateUserLogin overload, so token checks share
        /// the login method name but not its email and password path.
        /// </summary>
        public TypedResponse<IUser> ValidateUserSsoToken(ValidateUserSsoTokenRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                User user = userRoot.ValidateUserLogin(request.SsoToken);
                return new TypedResponse<IUser>(user);
            }
            catch (Exception ex)
            {
                return new TypedResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        /// <summary>
        /// Forwards the user ID and the company ID, in that order, to UserRoot.GetFriends.
        /// </summary>
        public TypedCollectionResponse<IUser> GetFriends(GetFriendsRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                IEnumerable<User> users = userRoot.GetFriends(request.UserID, request.CompanyId);
                return new TypedCollectionResponse<IUser>(users);
            }
            catch (Exception ex)
            {
                return new TypedCollectionResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        /// <summary>
        /// Maps UserRoot's boolean answer to a typed response. On an exception the payload is still
        /// false, so callers must read HasErrors to tell a failed lookup from a user who lacks the
        /// role.
        /// </summary>
        public TypedResponse<Boolean> IsUserInRole(IsUserInRoleRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                if (userRoot.IsUserInRole(request.UserId, request.RoleName))
                    return new TypedResponse<Boolean>(true);
                return new TypedResponse<Boolean>(false);
            }
            catch (Exception ex) {
                return new TypedResponse<Boolean>(false) {HasErrors = true, Errors = new string[] { ex.Message }};
            }
        }

        /// <summary>
        /// Rejects a blank group name before any UserRoot is created, then passes the user ID,
        /// name, description and image to UserRoot.CreateGroup.
        /// </summary>
        public Response CreateGroup(CreateGroupRequest request)
        {
            Response response = new Response();
            // Trim makes whitespace-only names count as empty: "   " trims to "" and is rejected.
            // GroupName must be non-null here, since Trim is called on it before the try block.
            if (request.GroupName.Trim().Equals(String.Empty))
            {
                response.HasErrors = true;
                response.Errors = new String[] { "Oops! Group name can't be empty." };
                return response;
            }
            UserRoot userRoot = new UserRoot();
            try
            {
                userRoot.CreateGroup(request.UserId, request.GroupName, request.Description, request.Image);
                // Success returns a new empty Response; the one prepared above only ever carries
                // errors.
                return new Response();
            }
            catch (Exception ex)
            {
                response.HasErrors = true;
                response.Errors = new String[] { ex.Message };
                return response;
            }
        }
        
        /// <summary>
        /// Validates in a fixed order (company, email, name, password) and returns only the first
        /// failure's message. For example, a request with CompanyId 0 and a blank email reports
        /// just the company error.
        /// </summary>
        public TypedResponse<String> CreateUser(CreateUserRequest request)
        {
            if (request.CompanyId.Equals(0))
            {
                return new TypedResponse<String>(null) { HasErrors = true, Errors = new String[] { "Oops! Invalid Company."}};
            }

            // EmailId, Name and Password must be non-null because Trim is called on each before
            // the try block, and whitespace such as " " counts as empty.
            if (request.EmailId.Trim().Equals(String.Empty)) {
                return new TypedResponse<String>(null) { HasErrors = true, Errors = new String[] { "Oops! Email can't be empty."}};
            }

            if (request.Name.Trim().Equals(String.Empty))
            {
                return new TypedResponse<String>(null) { HasErrors = true, Errors = new String[] { "Oops! Name can't be empty."}};
            }

            // The check uses the trimmed password, but the untrimmed value is what reaches
            // UserRoot.CreateUser.
            if (request.Password.Trim().Equals(String.Empty))
            {
                return new TypedResponse<String>(null) { HasErrors = true, Errors = new String[] { "Oops! Password can't be empty."}};
            }

            UserRoot userRoot = new UserRoot();
            try
            {
                // The string that UserRoot.CreateUser returns becomes the response payload, with
                // HasErrors set to false explicitly.
                String token = userRoot.CreateUser(request.CompanyId, request.EmailId, request.Password,
                    request.Name, request.Country, request.Description, request.ImageName);
                return new TypedResponse<String>(token) { HasErrors = false };
            }
            catch (Exception ex)
            {
                return new TypedResponse<String>(null) { HasErrors = true, Errors = new String[] { ex.Message } };
            }
        }

        /// <summary>
        /// Fetches one group by request.GroupId and returns it typed as IGroup.
        /// </summary>
        public TypedResponse<IGroup> GetGroup(GetGroupRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                Group group = userRoot.GetGroup(request.GroupId);
                return new TypedResponse<IGroup>(group);
            }
            catch (Exception ex)
            {
                return new TypedResponse<IGroup>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        /// <summary>
        /// Lists the users that UserRoot returns for the group ID, typed as IUser.
        /// </summary>
        public TypedCollectionResponse<IUser> GetGroupsUsers(GetGroupsUsersRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                IEnumerable<User> users = userRoot.GetGroupsUsers(request.GroupId);
                return new TypedCollectionResponse<IUser>(users);
            }
            catch (Exception ex)
            {
                return new TypedCollectionResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }
        /// <summary>
        /// The reverse of GetGroupsUsers: lists the groups that UserRoot returns for a user ID,
        /// typed as IGroup.
        /// </summary>
        public TypedCollectionResponse<IGroup> GetUserGroups(GetUserGroupsRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                IEnumerable<Group> groups = userRoot.GetUserGroups(request.UserId);
                return new TypedCollectionResponse<IGroup>(groups);
            }
            catch (Exception ex)
            {
                return new TypedCollectionResponse<IGroup>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        /// <summary>
        /// Forwards the email ID and group ID unchanged; any matching or filtering rule belongs to
        /// UserRoot.SearchUsers.
        /// </summary>
        public TypedCollectionResponse<IUser> SearchUsers(SearchUsersRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                IEnumerable<User> users = userRoot.SearchUsers(request.EmailId, request.GroupId);
                return new TypedCollectionResponse<IUser>(users);
            }
            catch (Exception ex)
            {
                return new TypedCollectionResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        /// <summary>
        /// Argument order matters: GroupId goes first, then UserId, as UserRoot.GetGroupStatus
        /// takes them. The single UserGroup result is typed as IUserGroup.
        /// </summary>
        public TypedResponse<IUserGroup> GetGroupStatus(GetGroupStatusRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                UserGroup userGroup = userRoot.GetGroupStatus(request.GroupId, request.UserId);
                return new TypedResponse<IUserGroup>(userGroup);
            }
            catch (Exception ex)
            {
                return new TypedResponse<IUserGroup>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        /// <summary>
        /// Sends the user IDs, the message and the group ID to UserRoot in one call. An exception
        /// yields one error response, with no per-user result reported.
        /// </summary>
        public Response InviteUsersToGroup(InviteUsersToGroupRequest request)
        {
            Response response = new Response();
            UserRoot userRoot = new UserRoot();
            try
            {
                userRoot.InviteUsersToGroup(request.UserIds, request.Message, request.GroupId);
                return new Response();
            }
            catch (Exception ex)
            {
                response.HasErrors = true;
                response.Errors = new String[] { ex.Message };
                return response;
            }
        }

        /// <summary>
        /// Returns the UserGroup records from UserRoot.GetPendingGroupInvitations for the user,
        /// typed as IUserGroup.
        /// </summary>
        public TypedCollectionResponse<IUserGroup> GetPendingGroupInvitations(GetPendingGroupInvitationsRequest request)
        {
            UserRoot userRoot = new UserRoot();
            try
            {
                IEnumerable<UserGroup> invitations = userRoot.GetPendingGroupInvitations(request.UserId);
                return new TypedCollectionResponse<IUserGroup>(invitations);
            }
            catch (Exception ex)
            {
                return new TypedCollectionResponse<IUserGroup>(null) { HasErrors = true, Errors = new String[] { ex.Message } };
            }
        }

        /// <summary>
        /// Acts on a single UserGroupId rather than a user and group pair, and like the other
        /// commands returns an empty Response on success.
        /// </summary>
        public Response AcceptGroupInvitation(AcceptGroupInvitationRequest request)
        {
            Response response = new Response();
            UserRoot userRoot = new UserRoot();
            try
            {
                userRoot.AcceptGroupInvitation(request.UserGroupId);
                return new Response();
            }
            catch (Exception ex)
            {
                response.HasErrors = true;
                response.Errors = new String[] { ex.Message };
                return response;
            }
        }

        /// <summary>
        /// Mirrors AcceptGroupInvitation, with the same UserGroupId input and error handling, but
        /// calls UserRoot.RejectGroupInvitation instead.
        /// </summary>
        public Response RejectGroupInvitation(RejectGroupInvitationRequest request)
        {
            Response response = new Response();
            UserRoot userRoot = new UserRoot();
            try
            {
                userRoot.RejectGroupInvitation(request.UserGroupId);
                return new Response();
            }
            catch (Exception ex)
            {
                response.HasErrors = true;
                response.Errors = new String[] { ex.Message };
                return response;
            }
        }

        #endregion
    }
}
