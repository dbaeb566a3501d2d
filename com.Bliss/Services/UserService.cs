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

        public TypedResponse<IUser> GetBotUser(GetUsersRequest request)
        {
            UserRoot _user = new UserRoot();
            try
            {
                User user = _user.GetBotUser(request.CompanyId);
                return new TypedResponse<IUser>(user);
            }
            catch (Exception ex)
            {
                return new TypedResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        public TypedCollectionResponse<IUser> GetUsers(GetUsersRequest request)
        {
            UserRoot _user = new UserRoot();
            try
            {
                IEnumerable<User> users = _user.GetUsers(request.CompanyId);
                return new TypedCollectionResponse<IUser>(users);
            }
            catch (Exception ex)
            {
                return new TypedCollectionResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        public TypedResponse<IUser> GetUser(GetUserRequest request)
        {
            UserRoot _user = new UserRoot();
            try
            {
                User user = _user.GetUser(request.UserID);
                return new TypedResponse<IUser>(user);
            }
            catch (Exception ex)
            {
                return new TypedResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        public TypedResponse<IUser> ValidateUserLogin(ValidateUserLoginRequest request)
        {
            UserRoot _user = new UserRoot();
            try
            {
                User user = _user.ValidateUserLogin(request.Email, request.Password);
                return new TypedResponse<IUser>(user);
            }
            catch (Exception ex)
            {
                return new TypedResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        public TypedResponse<IUser> ValidateUserSsoToken(ValidateUserSsoTokenRequest request)
        {
            UserRoot _user = new UserRoot();
            try
            {
                User user = _user.ValidateUserLogin(request.SsoToken);
                return new TypedResponse<IUser>(user);
            }
            catch (Exception ex)
            {
                return new TypedResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        public TypedCollectionResponse<IUser> GetFriends(GetFriendsRequest request)
        {
            UserRoot _user = new UserRoot();
            try
            {
                IEnumerable<User> users = _user.GetFriends(request.UserID, request.CompanyId);
                return new TypedCollectionResponse<IUser>(users);
            }
            catch (Exception ex)
            {
                return new TypedCollectionResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        public TypedResponse<Boolean> IsUserInRole(IsUserInRoleRequest request)
        {
            UserRoot _user = new UserRoot();
            try
            {
                if (_user.IsUserInRole(request.UserId, request.RoleName))
                    return new TypedResponse<Boolean>(true);
                return new TypedResponse<Boolean>(false);
            }
            catch (Exception ex) {
                return new TypedResponse<Boolean>(false) {HasErrors = true, Errors = new string[] { ex.Message }};
            }
        }

        public Response CreateGroup(CreateGroupRequest request)
        {
            Response response = new Response();
            if (request.GroupName.Trim().Equals(String.Empty))
            {
                response.HasErrors = true;
                response.Errors = new String[] { "Oops! Group name can't be empty." };
                return response;
            }
            UserRoot user = new UserRoot();
            try
            {
                user.CreateGroup(request.UserId, request.GroupName, request.Description, request.Image);
                return new Response();
            }
            catch (Exception ex)
            {
                response.HasErrors = true;
                response.Errors = new String[] { ex.Message };
                return response;
            }
        }
        
        public TypedResponse<String> CreateUser(CreateUserRequest request)
        {
            Response _response = new Response();
            TypedResponse<String> typedResponse;
            
            if (request.CompanyId.Equals(0))
            {
                typedResponse = new TypedResponse<String>(null) { HasErrors = true, Errors = new String[] { "Oops! Invalid Company."}};
                return typedResponse;
            }

            if (request.EmailId.Trim().Equals(String.Empty)) {
                typedResponse = new TypedResponse<String>(null) { HasErrors = true, Errors = new String[] { "Oops! Email can't be empty."}};
                return typedResponse;
            }

            if (request.Name.Trim().Equals(String.Empty))
            {
                typedResponse = new TypedResponse<String>(null) { HasErrors = true, Errors = new String[] { "Oops! Name can't be empty."}};
                return typedResponse;
            }

            if (request.Password.Trim().Equals(String.Empty))
            {
                typedResponse = new TypedResponse<String>(null) { HasErrors = true, Errors = new String[] { "Oops! Password can't be empty."}};
                return typedResponse;
            }

            UserRoot userRoot = new UserRoot();
            try
            {
                String id = userRoot.CreateUser(request.CompanyId, request.EmailId, request.Password,
                    request.Name, request.Country, request.Description, request.ImageName);
                typedResponse = new TypedResponse<String>(id) { HasErrors = false };
                return typedResponse;
            }
            catch (Exception ex)
            {
                typedResponse = new TypedResponse<String>(null) { HasErrors = true, Errors = new String[] { ex.Message } };
                return typedResponse;
            }
        }

        public TypedResponse<IGroup> GetGroup(GetGroupRequest request)
        {
            UserRoot _user = new UserRoot();
            try
            {
                Group group = _user.GetGroup(request.GroupId);
                return new TypedResponse<IGroup>(group);
            }
            catch (Exception ex)
            {
                return new TypedResponse<IGroup>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        public TypedCollectionResponse<IUser> GetGroupsUsers(GetGroupsUsersRequest request)
        {
            UserRoot _user = new UserRoot();
            try
            {
                IEnumerable<User> users = _user.GetGroupsUsers(request.GroupId);
                return new TypedCollectionResponse<IUser>(users);
            }
            catch (Exception ex)
            {
                return new TypedCollectionResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }
        public TypedCollectionResponse<IGroup> GetUserGroups(GetUserGroupsRequest request)
        {
            UserRoot _user = new UserRoot();
            try
            {
                IEnumerable<Group> groups = _user.GetUserGroups(request.UserId);
                return new TypedCollectionResponse<IGroup>(groups);
            }
            catch (Exception ex)
            {
                return new TypedCollectionResponse<IGroup>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        public TypedCollectionResponse<IUser> SearchUsers(SearchUsersRequest request)
        {
            UserRoot _user = new UserRoot();
            try
            {
                IEnumerable<User> users = _user.SearchUsers(request.EmailId, request.GroupId);
                return new TypedCollectionResponse<IUser>(users);
            }
            catch (Exception ex)
            {
                return new TypedCollectionResponse<IUser>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        public TypedResponse<IUserGroup> GetGroupStatus(GetGroupStatusRequest request)
        {
            UserRoot _user = new UserRoot();
            try
            {
                UserGroup group = _user.GetGroupStatus(request.GroupId, request.UserId);
                return new TypedResponse<IUserGroup>(group);
            }
            catch (Exception ex)
            {
                return new TypedResponse<IUserGroup>(null) { HasErrors = true, Errors = new string[] { ex.Message } };
            }
        }

        public Response InviteUsersToGroup(InviteUsersToGroupRequest request)
        {
            Response _response = new Response();
            UserRoot user = new UserRoot();
            try
            {
                user.InviteUsersToGroup(request.UserIds, request.Message, request.GroupId);
                return new Response();
            }
            catch (Exception ex)
            {
                _response.HasErrors = true;
                _response.Errors = new String[] { ex.Message };
                return _response;
            }
        }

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
