-- EMall database for PostgreSQL, reached through the SQL Server stand-in (stubs/SqlServer):
-- a call of procedure X runs SELECT * FROM X(param => value, ...) in schema dbo, and output
-- parameters are filled from the function's one row by column name.
CREATE SCHEMA dbo;
SET search_path = dbo;
CREATE EXTENSION citext SCHEMA dbo;

CREATE TABLE Categories (
	ID serial PRIMARY KEY,
	Name varchar(50) NOT NULL,
	ParentID integer
);
CREATE TABLE Customers (
	ID serial PRIMARY KEY,
	Name varchar(100) NOT NULL,
	Email varchar(100),
	Password varchar(50),
	URL varchar(255),
	IsVendor boolean NOT NULL DEFAULT false,
	IsFriend boolean NOT NULL DEFAULT false
);
CREATE TABLE Products (
	ID serial PRIMARY KEY,
	CategoryID integer NOT NULL REFERENCES Categories (ID),
	VendorID integer NOT NULL REFERENCES Customers (ID),
	ModelNumber citext NOT NULL,
	ModelName citext NOT NULL,
	Description citext,
	UnitCost numeric(12, 2) NOT NULL,
	Clicks integer NOT NULL DEFAULT 0,
	Sales integer NOT NULL DEFAULT 0,
	DateTimed timestamp NOT NULL DEFAULT now(),
	IsCommend boolean NOT NULL DEFAULT false
);
CREATE TABLE SiteMenu (
	ID serial PRIMARY KEY,
	Name varchar(50) NOT NULL,
	URL varchar(255),
	ParentID integer,
	OrderID integer
);
CREATE TABLE News (
	ID serial PRIMARY KEY,
	Title varchar(200) NOT NULL,
	Content text,
	DateTimed timestamp NOT NULL DEFAULT now()
);
CREATE TABLE ShoppingCart (
	CartID varchar(50) NOT NULL,
	ProductID integer NOT NULL REFERENCES Products (ID),
	Quantity integer NOT NULL,
	DateCreated timestamp NOT NULL DEFAULT now(),
	PRIMARY KEY (CartID, ProductID)
);
CREATE TABLE Orders (
	ID serial PRIMARY KEY,
	CustomerID integer NOT NULL REFERENCES Customers (ID),
	OrderDate timestamp NOT NULL DEFAULT now(),
	Memo varchar(2000)
);
CREATE TABLE OrderDetails (
	OrderID integer NOT NULL REFERENCES Orders (ID),
	ProductID integer NOT NULL REFERENCES Products (ID),
	Quantity integer NOT NULL,
	UnitCost numeric(12, 2) NOT NULL,
	PRIMARY KEY (OrderID, ProductID)
);

-- Products with the names of their category and vendor.
CREATE VIEW ProductsList AS
	SELECT O.*, S.Name AS CategoryName, P.Name AS Vendor
	FROM Products O JOIN Categories S ON O.CategoryID = S.ID JOIN Customers P ON O.VendorID = P.ID;

CREATE FUNCTION spNewsList() RETURNS SETOF News AS $$
	SELECT * FROM News ORDER BY DateTimed DESC, ID DESC
$$ LANGUAGE sql;

CREATE FUNCTION spProductsWhereCommend() RETURNS SETOF ProductsList AS $$
	SELECT * FROM ProductsList WHERE IsCommend ORDER BY DateTimed DESC, ID
$$ LANGUAGE sql;

-- Top is a count or "100 PERCENT" (every row); a negative CategoryID means every category.
CREATE FUNCTION spProductsTop(Top text, OrderBy text, CategoryID text) RETURNS SETOF ProductsList AS $$
BEGIN
	RETURN QUERY EXECUTE format(
		'SELECT * FROM ProductsList WHERE $1 < 0 OR CategoryID = $1 ORDER BY %I DESC, ID LIMIT $2', lower(OrderBy))
		USING CategoryID::integer, CASE WHEN Top ~ '^\d+$' THEN Top::bigint END;
END
$$ LANGUAGE plpgsql;

CREATE FUNCTION GetProductsOrderBy(FieldName text) RETURNS SETOF ProductsList AS $$
BEGIN
	RETURN QUERY EXECUTE format('SELECT * FROM ProductsList ORDER BY %I DESC, ID', lower(FieldName));
END
$$ LANGUAGE plpgsql;

-- The product's details; the view is counted in its clicks.
CREATE FUNCTION spProductDetail(ProductID integer) RETURNS SETOF ProductsList AS $$
	UPDATE Products SET Clicks = Clicks + 1 WHERE ID = $1;
	SELECT * FROM ProductsList WHERE ID = $1;
$$ LANGUAGE sql;

-- SearchType true: the text anywhere in model number, name or description; false: number or name equal.
CREATE FUNCTION spProductsSearch(Search text, SearchType boolean) RETURNS SETOF ProductsList AS $$
	SELECT * FROM ProductsList
	WHERE CASE WHEN $2 THEN ModelNumber LIKE ('%' || $1 || '%')::citext OR ModelName LIKE ('%' || $1 || '%')::citext
		OR Description LIKE ('%' || $1 || '%')::citext
		ELSE ModelNumber = $1::citext OR ModelName = $1::citext END
	ORDER BY ModelName, ModelNumber
$$ LANGUAGE sql;

CREATE FUNCTION spCustomersTop(Top text, ORDERBY text) RETURNS SETOF Customers AS $$
BEGIN
	RETURN QUERY EXECUTE format('SELECT * FROM Customers ORDER BY %I DESC, ID LIMIT $1', lower(ORDERBY))
		USING Top::bigint;
END
$$ LANGUAGE plpgsql;

CREATE FUNCTION spCustomersLogin(Email text, Password text, OUT ID integer) AS $$
	SELECT coalesce((SELECT C.ID FROM Customers C WHERE C.Email = $1 AND C.Password = $2), 0)
$$ LANGUAGE sql;

CREATE FUNCTION spCustomersUpdatePassword(Email text, PasswordOld text, PasswordNew text, OUT Result text) AS $$
BEGIN
	UPDATE Customers C SET Password = $3 WHERE C.Email = $1 AND C.Password = $2;
	Result := CASE WHEN FOUND THEN '系统提示: 密码已经修改' ELSE '系统提示: Email 或原密码不对, 密码没有修改' END;
END
$$ LANGUAGE plpgsql;

CREATE FUNCTION spShoppingCartList(CartID text)
	RETURNS TABLE (ProductID integer, ModelName citext, UnitCost numeric, Quantity integer, Cost numeric) AS $$
	SELECT P.ID, P.ModelName, P.UnitCost, C.Quantity, C.Quantity * P.UnitCost
	FROM ShoppingCart C JOIN Products P ON P.ID = C.ProductID WHERE C.CartID = $1 ORDER BY C.DateCreated, P.ID
$$ LANGUAGE sql;

CREATE FUNCTION spShoppingCartTotal(CartID text, OUT TotalCost numeric) AS $$
	SELECT sum(C.Quantity * P.UnitCost) FROM ShoppingCart C JOIN Products P ON P.ID = C.ProductID WHERE C.CartID = $1
$$ LANGUAGE sql;

CREATE FUNCTION spShoppingCartAddItem(ProductID integer, CartID text, Quantity integer) RETURNS void AS $$
	INSERT INTO ShoppingCart (CartID, ProductID, Quantity) VALUES ($2, $1, $3)
	ON CONFLICT (CartID, ProductID) DO UPDATE SET Quantity = ShoppingCart.Quantity + EXCLUDED.Quantity
$$ LANGUAGE sql;

CREATE FUNCTION spShoppingCartUpdateQty(CartID text, ProductID integer, Quantity integer) RETURNS void AS $$
	UPDATE ShoppingCart C SET Quantity = $3 WHERE C.CartID = $1 AND C.ProductID = $2
$$ LANGUAGE sql;

CREATE FUNCTION spShoppingCartRemoveItem(CartID text, ProductID integer) RETURNS void AS $$
	DELETE FROM ShoppingCart C WHERE C.CartID = $1 AND C.ProductID = $2
$$ LANGUAGE sql;

CREATE FUNCTION ShoppingCartEmpty(CartID text) RETURNS void AS $$
	DELETE FROM ShoppingCart C WHERE C.CartID = $1
$$ LANGUAGE sql;

-- A new order of the cart's lines; their quantities are added to the products' sales and the cart is emptied.
CREATE FUNCTION spOrdersInsert(CartID text, CustomerID integer, Memo text, OUT OrderID integer) AS $$
BEGIN
	INSERT INTO Orders (CustomerID, Memo) VALUES ($2, $3) RETURNING ID INTO OrderID;
	INSERT INTO OrderDetails (OrderID, ProductID, Quantity, UnitCost)
		SELECT spOrdersInsert.OrderID, C.ProductID, C.Quantity, P.UnitCost
		FROM ShoppingCart C JOIN Products P ON P.ID = C.ProductID WHERE C.CartID = $1;
	UPDATE Products P SET Sales = P.Sales + C.Quantity FROM ShoppingCart C WHERE C.ProductID = P.ID AND C.CartID = $1;
	DELETE FROM ShoppingCart C WHERE C.CartID = $1;
END
$$ LANGUAGE plpgsql;

-- After login: the anonymous cart's lines go to the customer's cart, quantities of a product merged.
CREATE FUNCTION spShoppingCartMigrate(OldCartId text, NewCartId text) RETURNS void AS $$
	INSERT INTO ShoppingCart (CartID, ProductID, Quantity, DateCreated)
		SELECT $2, C.ProductID, C.Quantity, C.DateCreated FROM ShoppingCart C WHERE C.CartID = $1
	ON CONFLICT (CartID, ProductID) DO UPDATE SET Quantity = ShoppingCart.Quantity + EXCLUDED.Quantity;
	DELETE FROM ShoppingCart C WHERE C.CartID = $1;
$$ LANGUAGE sql;

-- Sample data
INSERT INTO Categories (Name, ParentID) VALUES
	('所有商品', NULL), ('电脑', 1), ('手机', 1), ('数码相机', 1), ('图书', 1), ('家电', 1);

INSERT INTO Customers (Name, Email, Password, URL, IsVendor, IsFriend) VALUES
	('张三', 'zhangsan@emall.example', 'emall123', NULL, false, false),
	('联想', 'sales@lenovo.example', NULL, 'http://lenovo.example/', true, false),
	('华为', 'sales@huawei.example', NULL, 'http://huawei.example/', true, false),
	('佳能', 'sales@canon.example', NULL, 'http://canon.example/', true, false),
	('人民出版社', 'sales@press.example', NULL, 'http://press.example/', true, false),
	('海尔', 'sales@haier.example', NULL, 'http://haier.example/', true, false),
	('小米', 'sales@xiaomi.example', NULL, 'http://xiaomi.example/', true, false),
	('新浪', NULL, NULL, 'http://sina.example/', false, true),
	('搜狐', NULL, NULL, 'http://sohu.example/', false, true),
	('网易', NULL, NULL, 'http://163.example/', false, true),
	('天涯社区', NULL, NULL, 'http://tianya.example/', false, true),
	('豆瓣', NULL, NULL, 'http://douban.example/', false, true),
	('知乎', NULL, NULL, 'http://zhihu.example/', false, true);

INSERT INTO Products (CategoryID, VendorID, ModelNumber, ModelName, Description, UnitCost, Clicks, Sales, DateTimed, IsCommend) VALUES
	(2, 2, 'TP-X1', 'ThinkPad X1 笔记本', '14 英寸轻薄笔记本电脑', 9999.00, 120, 15, '2026-11-01 09:00', true),
	(2, 2, 'YG-7', 'Yoga 7 笔记本', '可翻转触摸屏笔记本电脑', 6499.00, 85, 22, '2026-11-03 10:30', false),
	(2, 7, 'MI-PRO', '小米笔记本 Pro', '高性能轻薄本', 5299.00, 64, 9, '2026-11-05 14:00', true),
	(3, 3, 'MATE-60', 'Mate 60 手机', '旗舰智能手机, 卫星通话', 5999.00, 300, 41, '2026-11-07 08:15', true),
	(3, 3, 'NOVA-12', 'nova 12 手机', '轻薄自拍手机', 2699.00, 150, 37, '2026-11-09 11:45', false),
	(3, 7, 'MI-14', '小米 14 手机', '徕卡影像旗舰手机', 3999.00, 210, 52, '2026-11-11 16:20', true),
	(4, 4, 'EOS-R6', 'EOS R6 相机', '全画幅微单数码相机', 14999.00, 95, 6, '2026-11-13 09:40', false),
	(4, 4, 'G7X-3', 'PowerShot G7 X', '便携数码相机, Vlog 利器', 4999.00, 70, 11, '2026-11-15 13:10', true),
	(5, 5, 'ISBN-001', 'C# 程序设计', 'ASP.NET 网站开发入门', 59.00, 45, 88, '2026-11-17 10:00', false),
	(5, 5, 'ISBN-002', 'SQL Server 数据库', '存储过程与数据库设计', 69.00, 38, 73, '2026-11-19 15:30', false),
	(6, 6, 'HR-BCD', '海尔冰箱 BCD-470', '十字对开门冰箱', 3299.00, 58, 19, '2026-11-21 12:00', true),
	(6, 6, 'HR-XQG', '海尔洗衣机 XQG100', '滚筒洗衣机, 变频', 2199.00, 49, 27, '2026-11-23 17:45', false),
	(6, 7, 'MI-TV', '小米电视 65 英寸', '4K 智能电视', 3499.00, 132, 33, '2026-11-25 19:00', false),
	(2, 7, 'MI-PAD', '小米平板 6', '11 英寸平板电脑', 1999.00, 77, 45, '2026-11-27 08:30', false);

INSERT INTO SiteMenu (Name, URL, ParentID, OrderID) VALUES
	('网站', NULL, NULL, 1),
	('主菜单', NULL, 1, 1),
	('首页', 'Default.aspx', 2, 1),
	('购物车', 'ShoppingCart.aspx', 2, 2),
	('结帐', 'Checkout.aspx', 2, 3),
	('登录', 'Login.aspx', 2, 4),
	('点击排行', 'ProductsTop.aspx?OrderBy=Clicks', 2, 5),
	('销售排行', 'ProductsTop.aspx?OrderBy=Sales', 2, 6),
	('新品上架', 'ProductsTop.aspx?OrderBy=DateTimed', 2, 7);

INSERT INTO News (Title, Content, DateTimed) VALUES
	('本店开业, 全场商品九折优惠', '开业期间全场九折。', '2026-11-01 08:00'),
	('新增数码相机频道', '佳能等品牌相机已经上架。', '2026-11-10 09:30'),
	('手机节: 旗舰手机限时特价', '华为、小米旗舰手机限时特价。', '2026-11-20 10:00'),
	('图书频道上线', '计算机图书全面上架。', '2026-11-25 14:00'),
	('家电以旧换新活动开始报名', '冰箱、洗衣机、电视均可参加以旧换新。', '2026-12-01 16:00'),
	('年末大促预告', '十二月下旬年末大促, 敬请期待。', '2026-12-10 18:30');
