/*
 * Contract for user, login and group operations. Each takes a request object and returns a
 * Response, a TypedResponse or a TypedCollectionResponse, so callers check the response rather
 * than relying on return values alone.
 */
using com.Bliss.Services;
using com.Bliss.Infrastructure;
using com.Bliss.ServiceFacade.User.Request;


namespace com.Bliss.Services
{
    public interface IUserService
    {
        /// <summary>
        /// Takes the same GetUsersRequest as GetUsers but yields a single IUser instead of a
        /// collection.
        /// </summary>
        TypedResponse<IUser> GetBotUser(GetUsersRequest request);
        TypedCollectionResponse<IUser> GetUsers(GetUsersRequest request);
        TypedResponse<IUser> GetUser(GetUserRequest request);
        TypedResponse<IUser> ValidateUserLogin(ValidateUserLoginRequest request);
        TypedResponse<IUser> ValidateUserSsoToken(ValidateUserSsoTokenRequest request);
        TypedCollectionResponse<IUser> GetFriends(GetFriendsRequest request);
        Response CreateGroup(CreateGroupRequest request);
        /// <summary>
        /// Unlike CreateGroup, which returns a plain Response, this wraps a string result in a
        /// TypedResponse.
        /// </summary>
        TypedResponse<string> CreateUser(CreateUserRequest request);
        TypedResponse<bool> IsUserInRole(IsUserInRoleRequest request);
        TypedResponse<IGroup> GetGroup(GetGroupRequest request);
        TypedCollectionResponse<IUser> GetGroupsUsers(GetGroupsUsersRequest request);
        TypedCollectionResponse<IGroup> GetUserGroups(GetUserGroupsRequest request);
        TypedCollectionResponse<IUser> SearchUsers(SearchUsersRequest request);
        /// <summary>
        /// Looks up one IUserGroup for the GroupId and UserId pair in the request.
        /// </summary>
        TypedResponse<IUserGroup> GetGroupStatus(GetGroupStatusRequest request);
        Response InviteUsersToGroup(InviteUsersToGroupRequest request);
        TypedCollectionResponse<IUserGroup> GetPendingGroupInvitations(GetPendingGroupInvitationsRequest request);
        /// <summary>
        /// Accept and reject both identify the invitation by UserGroupId alone, while
        /// GetPendingGroupInvitations returns IUserGroup items.
        /// </summary>
        Response AcceptGroupInvitation(AcceptGroupInvitationRequest request);
        Response RejectGroupInvitation(RejectGroupInvitationRequest request);
    }
}
