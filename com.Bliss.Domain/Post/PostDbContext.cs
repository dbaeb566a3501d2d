using System.Data.Entity;
using com.Bliss.Domain.User;



namespace com.Bliss.Domain.Post
{
    /// <summary>
    /// Context Post
    /// </summary>
    public class PostDbContext : DbContext
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PostDbContext() : base("BlissConString")
        {

        }
        /// <summary>
        /// Posts collection
        /// </summary>
        public DbSet<Post> Posts { get; set; }
        /// <summary>
        /// Users collection
        /// </summary>
        public DbSet<com.Bliss.Domain.User.User> Users { get; set; }
        /// <summary>
        /// Model creation and configuration. Here we set-up 2 constraints.
        /// One for the F.K (PostedToUser) related with the ToID attribute.
        /// One for the F.K (PostedByUSer) related witht the FromID attribute.
        /// We need to do like this to avoid a multiple cascade path error in data context.
        /// Msg(<Category>Relational: Introducing FOREIGN KEY constraint 'FK_Posts_Users1' on table 'Posts' may cause cycles or multiple cascade paths)
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Cascade is turned off on all three keys so that deleting a user or post does not
            // create multiple cascade paths; dependent posts must be removed first.
            modelBuilder.Entity<Post>().HasOptional(p => p.PostedToUser).WithMany(c => c.PostsTo).HasForeignKey(p => p.ToID).WillCascadeOnDelete(false);
            // Every post needs a sender, so FromId must refer to an existing user.
            modelBuilder.Entity<Post>().HasRequired(p => p.PostedByUser).WithMany(u => u.Posts).HasForeignKey(p => p.FromId).WillCascadeOnDelete(false);
            // The post refers to itself through ParentPostID; with cascade off, a parent that
            // still has replies cannot be deleted on its own.
            modelBuilder.Entity<Post>().HasOptional(p => p.ParentPost).WithMany(c => c.PostComments).HasForeignKey(p => p.ParentPostID).WillCascadeOnDelete(false);

        }
    }
}
