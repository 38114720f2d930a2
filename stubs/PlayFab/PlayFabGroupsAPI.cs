// Stand-in for the PlayFab Unity SDK (PlayFab.PlayFabGroupsAPI): a plain stand-in for the groups
// (clans) of the in-memory title (Title.cs): ListMembership, answered on a later frame like the
// client calls, and a test's own seeding of a group.
using System;
using System.Collections.Generic;
using PlayFab.GroupsModels;

namespace PlayFab
{
    public static class PlayFabGroupsAPI
    {
        /// <summary>The groups the entity (null: the logged-in player) is a member of.</summary>
        public static void ListMembership(ListMembershipRequest request, Action<ListMembershipResponse> resultCallback,
            Action<PlayFabError> errorCallback)
        {
            Title.Call("/Group/ListMembership", true, () =>
            {
                string entityId = MemberEntityId(request.Entity);
                var list = new List<GroupWithRoles>();
                foreach (Title.Group group in Title.Groups)
                    if (group.MemberEntityIds.Contains(entityId))
                        list.Add(new GroupWithRoles
                        {
                            Group = new EntityKey { Id = group.Id, Type = Title.GroupEntityType },
                            GroupName = group.Name
                        });
                return new ListMembershipResponse { Groups = list };
            }, resultCallback, errorCallback);
        }

        /// <summary>TEST ONLY: the game makes no group (its clans list only reads the player's groups),
        /// so a test seeds one here: a group of that name with the logged-in player as its member.
        /// Returns the group's id.</summary>
        public static string CreateGroupForTest(string groupName)
        {
            var group = new Title.Group { Id = Title.NewId(), Name = groupName };
            group.MemberEntityIds.Add(Title.Session.EntityId);
            Title.Groups.Add(group);
            return group.Id;
        }

        static string MemberEntityId(EntityKey entity)
        {
            if (entity == null) return Title.Session.EntityId;
            if (entity.Type != Title.PlayerEntityType)
                throw new TitleError(PlayFabErrorCode.InvalidParams, 400, "Invalid input parameters: entity type " + entity.Type);
            return Title.FindByEntity(entity.Id).EntityId;
        }
    }
}
