/*
 * Defines the fixed list of goal choices, each linking a title and description to one class
 * category by id and name. The list is a public static mutable field built once at type
 * initialization, so every reader shares the same instances and any change to the list is seen
 * app-wide.
 */
using System.Collections.Generic;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Helpers
{
    public static class GoalItemsHelper
    {
        /// <summary>
        /// Order matters for the two flags. Only the first entry sets IsBeginnerItem and only the
        /// last sets IsLastItem, both by hand, so adding, removing or reordering items means moving
        /// those flags too, or the wrong items end up marked first or last.
        /// </summary>
        public static List<GoalItemModel> Items = new List<GoalItemModel>()
            {
                new GoalItemModel
                {
                    // CategoryId and CategoryName must name the same category. This first entry
                    // uses 75 and "Beginner Yoga", the same pair that ConstantHelper keeps as
                    // strings in ClassesForBeginnersStyleId, so the two places must be kept in
                    // step. Every CategoryId here is an int, unlike the string section ids in
                    // ConstantHelper, so comparisons across the two need a conversion.
                    Name = "Learn the Basics",
                    Description = "Classes for absolute beginners or those with little expereince",
                    CategoryId = 75,
                    CategoryName = "Beginner Yoga",
                    IsBeginnerItem = true
                },
                new GoalItemModel
                {
                    Name = "Be Challenged",
                    Description = "Advanced yoga classes that will challenge seasoned yogis",
                    CategoryId = 118,
                    CategoryName = "Yoga to Make You Sweat"
                },
                new GoalItemModel
                {
                    Name = "Get Toned",
                    Description = "Yoga classes specifically designed to increase muscle tone",
                    CategoryId = 83,
                    CategoryName = "Strengthen & Tone"
                },
                new GoalItemModel
                {
                    Name = "Lose Weight",
                    Description = "Lose weight and build strength - ideal for people looking to lose 1-20 lbs",
                    CategoryId = 47,
                    CategoryName = "Yoga for Weight Loss"
                },
                new GoalItemModel
                {
                    Name = "Wake Up",
                    Description = "Set yourself up for success and start your day right with yoga",
                    CategoryId = 119,
                    CategoryName = "Yoga for Waking Up"
                },
                new GoalItemModel
                {
                    Name = "Wind Down",
                    Description = "Calm your mind, relax your body, and unwind from your day",
                    CategoryId = 120,
                    CategoryName = "Yoga for Winding Down"
                },
                new GoalItemModel
                {
                    Name = "Become more Flexible",
                    Description = "Not flexible enough for yoga? These classes will get you there",
                    CategoryId = 177,
                    CategoryName = "Yoga for Flexibilty"
                },
                new GoalItemModel
                {
                    Name = "Relieve Back Pain",
                    Description = "Yoga designed specifically for those with back tightness and/or pain",
                    CategoryId = 23,
                    CategoryName = "Yoga for Back Pain"
                },
                new GoalItemModel
                {
                    Name = "Strengthen Core",
                    Description = "A strong core is the foundation of fitness + a healthy body",
                    CategoryId = 6,
                    CategoryName = "Abs / Core Strengthening"
                },
                new GoalItemModel
                {
                    Name = "Improve Balance",
                    Description = "Improve your balance and focus with these balance-centric classes",
                    CategoryId = 137,
                    CategoryName = "Balancing"
                },
                new GoalItemModel
                {
                    Name = "Meditate",
                    Description = "Learn to let go of your racing thoughts and calm the mind",
                    CategoryId = 15,
                    CategoryName = "Meditation",
                    IsLastItem = true
                }
            };
    }
}
